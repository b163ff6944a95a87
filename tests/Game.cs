using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The game as a player runs it: the example started in a working folder (its saved preferences live there),
/// fed typed commands, its output read back.
/// </summary>
sealed class Game : IDisposable
{
    readonly Process process;
    int marks;
    public readonly string Folder;

    /// <summary>The install report goes to a closed local port unless a proxy is given.</summary>
    public Game(string folder = null, string lang = "en_US.UTF-8", string proxy = "http://localhost:9")
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["LANG"] = lang;
        start.Environment["http_proxy"] = proxy;
        process = Process.Start(start);
    }

    /// <summary>Runs the commands and returns all that the game printed meanwhile; no exception may be among it.</summary>
    public string Do(params string[] commands)
    {
        string mark = "# " + ++marks;
        foreach (string command in commands.Append(mark)) process.StandardInput.WriteLine(command);
        var text = new StringBuilder();
        for (string line; (line = process.StandardOutput.ReadLine()) != "> " + mark;)
            text.AppendLine(line ?? throw new InvalidOperationException("the game ended:\n" + text));
        Assert.DoesNotContain("Exception", text.ToString());
        return text.ToString();
    }

    public string Show(string name) => Do("show " + name);

    public float[] Position(string name)
    {
        Match m = Regex.Match(Show(name), @"pos \(([-\d.]+), ([-\d.]+)");
        return m.Success ? new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) } : null;
    }

    public float[] Color(string name) => Regex.Match(Show(name), @"RGBA\((.*?)\)").Groups[1].Value.Split(", ")
        .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    public bool Active(string name) => Show(name).Contains(": active");
    public string Prefs => File.ReadAllText(Path.Combine(Folder, "PlayerPrefs.json"));

    public void Dispose()
    {
        process.StandardInput.Close();
        process.WaitForExit();
    }

    public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    /// <summary>The five steps of the first-run tutorial, from the first start to the run scene.</summary>
    public static readonly string[] Tutorial =
    {
        "Scripts fSwitchScene 1", "wait 1.2", "Scripts fSwitchScene 2", "wait 1.2", "Scripts FBueItemStar 0", "wait 1.2",
        "Scripts fCloseShop", "wait 2.2", "tap HairColumn/GarderobItem(Clone)#3", "wait 1.2", "Scripts FPlayGame", "wait 1.5",
    };

    /// <summary>A folder whose game has been through the tutorial.</summary>
    public static string Learnt()
    {
        using var game = new Game();
        game.Do(Tutorial);
        return game.Folder;
    }

    /// <summary>
    /// Plays the run scene to its end: the raccoon lets puddles hit it until it has <paramref name="hits"/> mud
    /// spots, then jumps each puddle that comes near. Returns the output.
    /// </summary>
    public string Run(int hits)
    {
        var text = new StringBuilder();
        while (!text.ToString().Contains(" stars"))
        {
            text.Append(Do("wait 0.1"));
            float muddied = float.Parse(Regex.Match(Show("Gauge"), @"fill ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture) * 10;
            for (int i = 1; muddied > hits - 0.5f && Position("Puddle(Clone)#" + i) is float[] p; i++)
                if (p[0] > -3.5f && p[0] < -2.8f) text.Append(Do("tap JumpArea"));
        }
        return text.ToString();
    }
}
