/*
 * Passes an optional prefs file (none when the argument is absent or "-") and a seed (the tick
 * count if none is given) to Host.Start. It then echoes and runs each input line until input ends
 * or Host.Execute returns false. A command that throws is printed, and reading goes on.
 */
using System;

/// <summary>
/// The start: dotnet run --project example -- [PREFS-FILE|- [SEED]], then commands on standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefsFile = args.Length > 0 && args[0] != "-" ? args[0] : null;
        int seed = args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount;
        Host.Start(prefsFile, seed);
        Console.WriteLine(Host.usage);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                if (!Host.Execute(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }
}
