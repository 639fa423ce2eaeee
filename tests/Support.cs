// Test support: a fresh data folder and the host's player, as the README's start command runs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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

        /// <summary>What the action prints (by default `show`: the scene).</summary>
        public string Show(string action = "show")
        {
            var w = new StringWriter();
            var old = Player.Out;
            Player.Out = w;
            Player.Do(action);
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

    /// <summary>Online: HTTP_PROXY points WWW at a listener on this machine that answers 200.</summary>
    public sealed class Online : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Online()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        void Serve()
        {
            try
            {
                while (true)
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.Read(new byte[8192], 0, 8192);
                        var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        stream.Write(reply, 0, reply.Length);
                    }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HTTP_PROXY", null);
            listener.Stop();
            NewRun();
        }

        /// <summary>What a new process starts with: LeaderBoard's static caches empty.</summary>
        public static void NewRun()
        {
            LeaderBoard.Race = new List<LeaderBoardScoreModle>(); LeaderBoard.HurdleRace = new List<LeaderBoardScoreModle>();
            LeaderBoard.LongJump = new List<LeaderBoardScoreModle>(); LeaderBoard.JavelinThrow = new List<LeaderBoardScoreModle>();
            LeaderBoard.Swimming = new List<LeaderBoardScoreModle>(); LeaderBoard.Lifting = new List<LeaderBoardScoreModle>();
            LeaderBoard.Discuss = new List<LeaderBoardScoreModle>();
            LeaderBoard.DailyScore = new LeaderBoardScoreModle[7];
            LeaderBoard.UserRecord = new LeaderBoardScoreModle[7];
            LeaderBoard.Response = true;
        }
    }
}
