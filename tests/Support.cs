// Test support: a fresh data folder and the host's player, as the README's start command runs it.
using System;
using System.IO;
using Host;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Game : IDisposable
    {
        public readonly string Data;
        public readonly StringWriter Output = new StringWriter();
        public Player Player;

        public Game(string data = null)
        {
            Data = data ?? Path.Combine(Path.GetTempPath(), "athletics-tests", Guid.NewGuid().ToString("N"));
            Player = new Player(Data, 1, false, Output);
        }

        /// <summary>The start command: splash, loading, the menu.</summary>
        public Game Start() { Player.Start(); Player.Wait(3); return this; }

        /// <summary>`--scene NAME`: behind the menus.</summary>
        public Game StartIn(string scene) { Assert.True(Player.StartIn(scene), Output.ToString()); return this; }

        public Game Do(params string[] actions)
        {
            foreach (var a in actions) Player.Do(a);
            return this;
        }

        public string Show()
        {
            var w = new StringWriter();
            var old = Player.Out;
            Player.Out = w;
            Player.Do("show");
            Player.Out = old;
            return w.ToString();
        }

        /// <summary>Steps frames until done holds, for at most that much game time, and fails if it never does.</summary>
        public void Until(Func<bool> done, float seconds)
        {
            for (int i = 0; i < seconds * 60 && !done(); i++) Player.Frame();
            Assert.True(done(), Output.ToString());
        }

        /// <summary>A second run on the same data folder.</summary>
        public Game Restart()
        {
            Player.Detach();
            Player = new Player(Data, 1, false, Output);
            return this;
        }

        public void Dispose()
        {
            Player.Detach();
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
        }
    }
}
