using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start's scene in a fresh data folder, played by commands as a player would.</summary>
public class Start
{
    public readonly Play play = new Play();
    public readonly string data;
    public readonly List<string> screen;

    /// <summary>A new start; given the data folder of an earlier one, it plays on from its save.</summary>
    public Start(string server = "127.0.0.1:1", string data = null)
    {
        this.data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", this.data);
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
        screen = play.Start().ToList();
    }

    /// <summary>Runs the commands and returns what the screen printed.</summary>
    public List<string> Do(params string[] commands)
    {
        var lines = new List<string>();
        foreach (var c in commands) lines.AddRange(play.Do(c));
        return lines;
    }

    public static Player player { get { return GameManager.instance.player; } }

    /// <summary>Runs the action on a device whose decimal mark is a comma.</summary>
    public static void CommaDecimals(Action action)
    {
        var culture = CultureInfo.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try { action(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
