// Part of the host that plays Unity's part: the one registration point of the scene builders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        /// <summary>Every scene the host can build. Adding a scene is one line here plus its builder file under Scenes/.</summary>
        public static void RegisterAll()
        {
            SplashScene.Register();
            MenuScene.Register();
            LongJumpScene.Register();
            SwimmingScene.Register();
            LiftingScene.Register();
            DiskScene.Register();
            JavelinScene.Register();
            RaceScene.Register();
            HurdleRaceScene.Register();
        }

        public static readonly List<string> Names = new List<string>();

        /// <summary>When set (--verbose), each build lists the references that got placeholders.</summary>
        public static System.IO.TextWriter Trace;

        /// <summary>Registers a builder; after it returns, the placeholder filler runs on what it built, still before any Awake.</summary>
        public static void Add(string name, int buildIndex, Action build)
        {
            if (!Names.Contains(name)) Names.Add(name);
            Engine.RegisterScene(name, buildIndex, () =>
            {
                var before = new HashSet<GameObject>(Engine.AllGameObjects());
                Build.NewScene();
                build();
                var filled = Placeholders.Fill(Engine.AllGameObjects().Where(g => !before.Contains(g)));
                if (Trace != null && filled.Count > 0) Trace.WriteLine("placeholders (" + name + "): " + string.Join(", ", filled));
            });
        }
    }
}
