// The start: does what the Unity player does on a phone (see README). Reads the player's typed
// lines from standard input and prints what each shows, until `quit` or the end of input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        using (Host.Session session = new Host.Session(Host.Session.SettingsPort))
        {
            string line;
            while (session.Running && (line = Console.ReadLine()) != null)
                Console.Write(session.Execute(line));
        }
        return 0;
    }
}
