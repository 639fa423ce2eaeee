// Part of the host that plays Unity's part: the player's start and its actions, turned into frames and one-frame input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public class Player
    {
        public TextWriter Out = Console.Out;
        public TextWriter Err = Console.Error;
        public bool Verbose;
        public bool Stopped { get; private set; }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Resets the engine with the data folder and seed, registers the scenes, hooks the prints.</summary>
        public Player(string dataDir, int seed, bool verbose = false, TextWriter output = null)
        {
            Verbose = verbose;
            if (output != null) Out = Err = output;
            Directory.CreateDirectory(dataDir);
            Engine.Reset(Path.GetFullPath(dataDir), seed);
            Facebook.Unity.FB.ResetStandIn();
            GooglePlayGames.PlayGamesPlatform.ResetStandIn();
            GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient.ResetStandIn();
            // a new run, as a new process: the game's static events have no subscribers left from the last run's objects
            // (Engine.Reset drops them without OnDisable, where they unsubscribe)
            foreach (var t in typeof(MultiplayerController).Assembly.GetTypes())
                foreach (var e in t.GetEvents(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    t.GetField(e.Name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.SetValue(null, null);
            FingerGestures.ClearHandlers();
            View.ResetPopups();
            Scenes.RegisterAll();
            Scenes.Trace = verbose ? Out : null;
            Engine.SceneLoaded += OnSceneLoaded;
            Engine.Logged += OnLogged;
        }

        /// <summary>Drops the hooks (a test makes several players in one process).</summary>
        public void Detach()
        {
            Engine.SceneLoaded -= OnSceneLoaded;
            Engine.Logged -= OnLogged;
        }

        void OnSceneLoaded(string name) { Out.WriteLine("scene: " + name); }

        void OnLogged(string msg, LogType type)
        {
            bool bad = type == LogType.Exception || type == LogType.Error || type == LogType.Assert;
            if (Verbose) Out.WriteLine((bad ? "error: " : "log: ") + msg);
            else if (bad) Err.WriteLine((type == LogType.Exception ? "exception: " : "error: ") + msg.Split('\n')[0]);
        }

        /// <summary>The start: the splash scene, as the player opens build index 0.</summary>
        public void Start() { Engine.LoadScene("splash"); Frame(); }

        /// <summary>
        /// `--scene NAME`: the splash's director and loading path first (both steps), then a team if none (the first) and that
        /// event registered so GetNextGame returns it, in practice mode with `--practice` (as the profile's practice button
        /// sets it), then the scene itself, built directly by the host.
        /// </summary>
        public bool StartIn(string scene, bool practice = false)
        {
            if (!Scenes.Names.Any(n => string.Equals(n, scene, StringComparison.OrdinalIgnoreCase)))
            {
                Err.WriteLine("unknown scene: " + scene + " (known: " + string.Join(", ", Scenes.Names) + ")");
                return false;
            }
            Engine.LoadScene("splash");
            for (int i = 0; i < 600; i++)
            {
                var lvc = UnityEngine.Object.FindObjectOfType<LoadingViewController>();
                if (GameDirector.instance != null && lvc != null && lvc.progress >= 1f) break;
                Frame();
            }
            foreach (var s in UnityEngine.Object.FindObjectsOfType<Spash_IF>()) s.gameObject.SetActive(false); // its timed LoadLevel(1) is not wanted here
            var d = GameDirector.instance;
            if (d == null || d.dataModel == null) { Err.WriteLine("error: the director did not load"); return false; }
            if (d.SelectedTeam == null) { d.SelectedTeam = d.dataModel.teams[0]; d.SelectAITeams(); }
            var game = d.dataModel.games.FirstOrDefault(g => g.subgames != null && g.subgames.Count > 0 &&
                string.Equals(g.subgames[0].sceneName, scene, StringComparison.OrdinalIgnoreCase));
            if (game != null) { d.gameSelectionManager.SelectListReset(); d.gameSelectionManager.RegisterGame(game); }
            d.PracticeCheck(practice);
            behindLock = true;
            Engine.LoadScene(scene);
            Frame();
            return true;
        }

        /// <summary>One frame, then the popups that appeared and the quit check.</summary>
        public void Frame()
        {
            if (Stopped) return;
            Engine.Step();
            View.WatchPopups(Out);
            if (Engine.QuitRequested) { Out.WriteLine("quit: Application.Quit"); Stopped = true; }
        }

        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
            for (int i = 0; i < frames && !Stopped; i++) Frame();
        }

        public static Vector2 Center { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

        /// <summary>Runs one action line; returns false once the player has stopped (quit).</summary>
        public bool Do(string line)
        {
            if (Stopped) return false;
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string verb = w[0].ToLowerInvariant(), rest = line.Substring(w[0].Length).Trim();
            try
            {
                switch (verb)
                {
                    case "wait": Wait(float.Parse(w[1], Inv)); return !Stopped;
                    case "show": View.Show(Out); return true;
                    case "quit": Stopped = true; return false;
                    case "tap": Tap(w); break;
                    case "swipe": Swipe(w[1], w.Length > 2 ? w[2] : null); break;
                    case "drag": Drag(float.Parse(w[1], Inv), float.Parse(w[2], Inv)); break;
                    case "press": Pointer(rest, true); break;
                    case "release": Pointer(rest, false); break;
                    case "click": Click(rest); break;
                    case "key": Engine.PressKey(Key(rest)); break;
                    case "fire": Engine.PressButton("Fire1"); break;
                    case "remote": Remote(w); break;
                    default: Out.WriteLine("unknown action: " + line); return true;
                }
            }
            catch (Exception e)
            {
                bool parse = (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) && "wait tap swipe drag key remote".Split(' ').Contains(verb);
                if (parse) { Out.WriteLine("bad action: " + line); return true; }
                // as Unity's EventSystem does, an exception in a listener is logged and the frame goes on
                Err.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " (in " + line + ")");
            }
            Frame();
            return !Stopped;
        }

        void Tap(string[] w)
        {
            Vector2 p;
            if (w.Length == 2 && w[1] == "left") p = new Vector2(Screen.width * 0.25f, Screen.height / 2f);
            else if (w.Length == 2 && w[1] == "right") p = new Vector2(Screen.width * 0.75f, Screen.height / 2f);
            else if (w.Length == 1) p = Center;
            else p = new Vector2(float.Parse(w[1], Inv), float.Parse(w[2], Inv));
            Engine.PressButton("Fire1");
            FingerGestures.RaiseTap(p);
        }

        /// <summary>`swipe DIR [left|right]`: from the centre, or from the middle of the left or right half of the screen.</summary>
        void Swipe(string dir, string side)
        {
            FingerGestures.SwipeDirection d;
            switch (dir.ToLowerInvariant())
            {
                case "up": d = FingerGestures.SwipeDirection.Up; break;
                case "down": d = FingerGestures.SwipeDirection.Down; break;
                case "left": d = FingerGestures.SwipeDirection.Left; break;
                case "right": d = FingerGestures.SwipeDirection.Right; break;
                default: throw new ArgumentException("swipe up|down|left|right");
            }
            var start = side == "left" ? new Vector2(Screen.width * 0.25f, Center.y) : side == "right" ? new Vector2(Screen.width * 0.75f, Center.y) : Center;
            FingerGestures.RaiseSwipe(d, start);
        }

        /// <summary>A drag from the centre by (dx, dy): finger down, one drag step, finger up.</summary>
        void Drag(float dx, float dy)
        {
            var delta = new Vector2(dx, dy);
            FingerGestures.RaiseFingerDown(Center);
            FingerGestures.RaiseDrag(Center + delta, delta);
            FingerGestures.RaiseFingerUp(Center + delta);
        }

        bool behindLock; // started with --scene: multiplayer may be tried (the menu keeps it locked in the lite edition)
        readonly System.Collections.Generic.Dictionary<string, int> remoteTeams = new System.Collections.Generic.Dictionary<string, int>();

        /// <summary>
        /// `remote ...`: the real-time match. `match N` does what the menu's Play does with multiplayer on (sign-in, N opponents, this
        /// event; only behind the lock, after --scene); the rest play the remote players and the server through the stand-in's room.
        /// </summary>
        void Remote(string[] w)
        {
            var room = GooglePlayGames.PlayGamesPlatform.Instance.RealTime;
            string what = w.Length > 1 ? w[1].ToLowerInvariant() : "show", name = w.Length > 2 ? w[2] : null;
            bool ok = true;
            switch (what)
            {
                case "match":
                    if (!behindLock) { Out.WriteLine("multiplayer is locked in the lite edition (try it after --scene)"); return; }
                    var mc = MultiplayerController.Instance;
                    mc.SignInAndStartMPGame();
                    mc.multifunction(true);
                    mc.setPlayer(int.Parse(w[2], Inv));
                    mc.setGameId();
                    mc.StartMatchMaking();
                    break;
                case "join":
                    ok = room.Join(name);
                    if (ok) remoteTeams[name] = w.Length > 3 ? int.Parse(w[3], Inv) : 1 + remoteTeams.Count % 14;
                    break;
                case "send":
                    byte kind = MultiplayerController.Instance.gameId == 2 ? MultiplayerController.LongJumpUpdate : MultiplayerController.RaceUpdate;
                    ok = remoteTeams.ContainsKey(name) && room.Send(name, MultiplayerController.UpdateMessage(kind, float.Parse(w[3], Inv), float.Parse(w[4], Inv),
                        float.Parse(w[5], Inv), remoteTeams[name], w.Length > 6 ? float.Parse(w[6], Inv) : 1f));
                    break;
                case "leave": ok = room.Leave(name); break;
                case "fail": ok = room.Fail(); break;
                case "show":
                    var last = room.LastSent;
                    Out.WriteLine("room: " + room.Describe() + (last == null ? "" : "; last: " + (char)last[0] + " " +
                        string.Join(" ", Enumerable.Range(0, 5).Select(i => BitConverter.ToSingle(last, 1 + 4 * i).ToString("0.##", Inv)))));
                    var mp = MultiplayerController.Instance;
                    foreach (var o in mp.opponents.Where(o => o != null))
                        Out.WriteLine("  runner " + o.Name + " (" + o.PlayerId + "): x " + o.transform.position.x.ToString("0.##", Inv) + ", z " +
                            o.transform.position.z.ToString("0.##", Inv) + (o.ReadyPlayer ? ", ready" : ""));
                    foreach (var o in mp.opponentsLongJump.Where(o => o != null))
                        Out.WriteLine("  jumper " + o.OpponentName + " (" + o.id + ")" + (o.ReadyPlayer ? ", ready" : ""));
                    return;
                default: throw new ArgumentException("remote match|join|send|leave|fail|show");
            }
            if (!ok) Out.WriteLine("room: no such player or room for: " + string.Join(" ", w));
        }

        static KeyCode Key(string name)
        {
            var n = name.Trim().ToLowerInvariant();
            if (n == "back" || n == "escape" || n == "esc") return KeyCode.Escape;
            return (KeyCode)Enum.Parse(typeof(KeyCode), name.Trim(), true);
        }

        /// <summary>The active object of that name; a drawn one (its canvases enabled) is preferred.</summary>
        public static GameObject Find(string name, Func<GameObject, bool> accept = null)
        {
            var all = Engine.AllGameObjects().Where(g => g != null && g.activeInHierarchy && g.name == name && (accept == null || accept(g))).ToList();
            return all.FirstOrDefault(View.Visible) ?? all.FirstOrDefault();
        }

        /// <summary>`press NAME` / `release NAME`: pointer down or up on the object, through its IPointerDown/UpHandler components.</summary>
        void Pointer(string name, bool down)
        {
            var go = Find(name);
            if (go == null) { Out.WriteLine("no active object: " + name); return; }
            var data = new PointerEventData(EventSystem.current)
            {
                position = Center, pressPosition = Center, pointerPress = go, rawPointerPress = go, pointerEnter = go,
                pointerPressRaycast = new RaycastResult { gameObject = go }, pointerCurrentRaycast = new RaycastResult { gameObject = go },
            };
            data.selectedObject = go;
            Engine.SetPointerOverUI(true);
            foreach (var c in go.GetComponents<Component>().ToList())
            {
                if (down && c is IPointerDownHandler h) h.OnPointerDown(data);
                if (!down && c is IPointerUpHandler u) u.OnPointerUp(data);
            }
        }

        /// <summary>`click NAME`: the drawn, active Button or Toggle of that name, as a touch on it: selected, then onClick or the toggle flipped.</summary>
        void Click(string name)
        {
            var go = Find(name, g => g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null);
            if (go == null) { Out.WriteLine("no active button or toggle: " + name); return; }
            if (!View.Visible(go)) { Out.WriteLine("not on screen: " + name); return; }
            Engine.SetPointerOverUI(true);
            EventSystem.current.SetSelectedGameObject(go);
            var b = go.GetComponent<Button>();
            if (b != null)
            {
                if (!b.enabled || !b.interactable) { Out.WriteLine("not interactable: " + name); return; }
                b.onClick.Invoke();
                return;
            }
            var t = go.GetComponent<Toggle>();
            if (!t.enabled || !t.interactable) { Out.WriteLine("not interactable: " + name); return; }
            t.isOn = !t.isOn;
        }
    }
}
