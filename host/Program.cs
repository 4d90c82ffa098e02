using System;
using System.Globalization;
using System.IO;

/// <summary>
/// The start: builds the scene, then reads commands one a line from standard input or from the
/// file named on the command line, and prints what changed on screen after each.
/// Settings: --data DIR (GAME_DATA_DIR), --server HOST:PORT (GAME_SERVER).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        string file = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") Environment.SetEnvironmentVariable("GAME_DATA_DIR", args[++i]);
            else if (args[i] == "--server") Environment.SetEnvironmentVariable("GAME_SERVER", args[++i]);
            else file = args[i];
        }
        TextReader input = file == null ? Console.In : new StreamReader(file);
        var play = new Play();
        foreach (var l in play.Start()) Console.WriteLine(l);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            Console.WriteLine("> " + line);
            foreach (var l in play.Do(line)) Console.WriteLine(l);
        }
        return 0;
    }
}
