// Test helper: a run of the Player program on a data folder of its own, with its log kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed class Game
{
    public readonly List<string> Log = new List<string>();
    public readonly string Data;
    public readonly Host Host;

    /// <summary>Starts Player on a new data folder (or the given one, for a later run) at scene.</summary>
    public Game(string scene = "Intro", string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
        Host = new Host(Data, Log.Add);
        Host.Start(scene);
    }

    /// <summary>Runs commands as Player reads them; returns the log lines they printed.</summary>
    public string[] Do(params string[] commands)
    {
        int from = Log.Count;
        foreach (var c in commands) Host.Do(c);
        return Log.Skip(from).ToArray();
    }

    public string[] Show() => Host.Show().ToArray();

    /// <summary>Ends the run as Player does at the end of input; the next Game on Data is a new start.</summary>
    public void Quit() => Host.Quit();

    public string[] Errors => Log.Where(l => l.StartsWith("error")).ToArray();

    /// <summary>The alpha of a button's normal colour (dimmed scope buttons).</summary>
    public static float Alpha(string button) => Engine.Components<Button>().First(b => b.name == button).colors.normalColor.a;
}
