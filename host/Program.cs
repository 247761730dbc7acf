// The start: does what the Unity player does on a phone (see README). Reads the player's typed
// lines from standard input and prints what each shows, until `quit` or the end of input.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        // GK_REPLIES: a folder (under the shipped replies, or a path) whose replies answer first.
        string replies = Path.Combine(AppContext.BaseDirectory, "replies");
        string first = Environment.GetEnvironmentVariable("GK_REPLIES");
        using (Host.Session session = new Host.Session(Host.Session.SettingsPort, string.IsNullOrEmpty(first) ? null : Path.Combine(replies, first) + Path.PathSeparator + replies))
        {
            string line;
            while (session.Running && (line = Console.ReadLine()) != null)
                Console.Write(session.Execute(line));
        }
        return 0;
    }
}
