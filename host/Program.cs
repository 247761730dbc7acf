// The start: does what the Unity player does on a phone (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
