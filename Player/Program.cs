// The start: sets the data folder, opens the first scene and reads commands, one a line, from
// standard input until `quit` or the end of input.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "PlayerData", scene = "Intro";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
            else { Console.Error.WriteLine("usage: Player [--data DIR] [--scene NAME]"); return 2; }
        }
        var host = new Host(data, line => { Console.WriteLine(line); Console.Out.Flush(); });
        host.Start(scene);
        string command;
        while (!host.Quitting && (command = Console.ReadLine()) != null)
            host.Do(command);
        host.Quit();
        return 0;
    }
}
