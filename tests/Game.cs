using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The player on a fresh data folder, with everything it and the game print captured.</summary>
sealed class Game : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    Player player;

    /// <param name="prefs">PlayerPrefs.txt lines the data folder holds before the start, such as purchase flags.</param>
    public Game(params string[] prefs)
    {
        Directory.CreateDirectory(Dir);
        File.WriteAllLines(Path.Combine(Dir, "PlayerPrefs.txt"), prefs);
        Console.SetOut(log);
        Restart();
    }

    public void Restart() => player = new Player(Dir, log);

    /// <summary>Runs the commands; returns what was printed meanwhile.</summary>
    public string Run(params string[] commands)
    {
        int start = log.GetStringBuilder().Length;
        foreach (string command in commands) player.Execute(command);
        return log.ToString().Substring(start);
    }

    public string Show() => Run("show");

    /// <summary>Lets game time pass until the screen shows the line; returns what was printed meanwhile.</summary>
    public string WaitFor(string line, float seconds = 60f)
    {
        string printed = "";
        for (float waited = 0f; waited < seconds; waited += 0.5f)
        {
            printed += Run("wait 0.5");
            string shown = Show();
            printed += shown;
            if (Lines(shown).Contains(line)) return printed;
        }
        throw new TimeoutException(line + " was not shown; the screen shows:\n" + Show());
    }

    public bool Shows(string line) => Lines(Show()).Contains(line);

    static string[] Lines(string printed) => printed.Split('\n').Select(line => line.TrimEnd('\r')).ToArray();

    public string ReadFile(string name) => File.ReadAllText(Path.Combine(Dir, name));

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Dir, true);
    }
}
