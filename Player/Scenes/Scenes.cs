// The scenes that Player builds when SceneManager loads them, as the scene files would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();

    /// <summary>
    /// An exact name is looked up first, then a Level prefix is parsed: Level7 runs BuildLevel(7),
    /// and anything else is logged as an error.
    /// </summary>
    public static void Build(string name)
    {
        if (_builders.Count == 0) Register();
        if (_builders.TryGetValue(name, out var build)) build();
        else if (name.StartsWith("Level") && int.TryParse(name.Substring(5), out int level)) BuildLevel(level);
        else Debug.LogError("no scene " + name);
        // The global qualifier is needed because the Build method of Scenes hides the Build class
        // inside this type.
        global::Build.Activate();
    }

    static void Register()
    {
        // The table is keyed by method name minus Build, so BuildMainMenu is registered as
        // MainMenu.
        foreach (var m in typeof(Scenes).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            if (m.Name.StartsWith("Build") && m.GetParameters().Length == 0)
                _builders[m.Name.Substring(5)] = (Action)Delegate.CreateDelegate(typeof(Action), m);
    }
}
