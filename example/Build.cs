// Part of the host that plays Unity's part: small helpers the scene builders share (objects, canvases, UI, bindings, prefabs).
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        /// <summary>A GameObject with the given components, under parent (local values kept).</summary>
        public static GameObject Obj(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>A new object named name with component T (under parent).</summary>
        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        /// <summary>A UI object: its transform is a RectTransform, as in a Canvas.</summary>
        public static GameObject UI(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        public static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

        public static Canvas Canvas(string name, Transform parent = null, bool enabled = true)
        {
            var c = UI(name, parent).AddComponent<Canvas>();
            c.enabled = enabled;
            return c;
        }

        public static Text Text(Transform parent, string name, string text = "")
        {
            var t = UI(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(Transform parent, string name, string sprite = null)
        {
            var i = UI(name, parent).AddComponent<Image>();
            if (sprite != null) i.sprite = Sprite(sprite);
            return i;
        }

        /// <summary>A blank sprite named after its art, as missing art is.</summary>
        public static Sprite Sprite(string name)
        {
            var s = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
            s.name = name;
            return s;
        }

        /// <summary>A Button (with an Image, as Unity's has) whose onClick calls target.method(args), bound as the scene binds it.</summary>
        public static Button Button(Transform parent, string name, object target, string method, params object[] args)
        {
            var go = UI(name, parent);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (method != null) Bind(b.onClick, () => target is Func<object> f ? f() : target, method, args);
            return b;
        }

        /// <summary>A Toggle whose onValueChanged calls target.method (passing the value when the method takes a bool).</summary>
        public static Toggle Toggle(Transform parent, string name, bool isOn, object target, string method, params object[] args)
        {
            var go = UI(name, parent);
            go.AddComponent<Image>();
            var t = go.AddComponent<Toggle>();
            t.isOn = isOn;
            if (method != null) Bind(t.onValueChanged, () => target is Func<object> f ? f() : target, method, args);
            return t;
        }

        /// <summary>Binds a method by name, as a persistent listener of a scene does (the target may be resolved at call time).</summary>
        public static void Bind(UnityEvent ev, Func<object> target, string method, params object[] args)
        {
            ev.AddListener(() => Call(target(), method, args, null));
        }

        public static void Bind(UnityEvent<bool> ev, Func<object> target, string method, params object[] args)
        {
            ev.AddListener(v => Call(target(), method, args, v));
        }

        /// <summary>Calls target.method by name (private too); a single bool parameter with no args gets the dynamic value.</summary>
        public static void Call(object target, string method, object[] args, object dynamicArg)
        {
            if (target == null || (target is UnityEngine.Object o && o == null))
                throw new NullReferenceException("listener target of " + method + " is missing");
            args = args ?? new object[0];
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method).OrderBy(x => x.GetParameters().Length)
                .FirstOrDefault(x => x.GetParameters().Length == args.Length || (args.Length == 0 && dynamicArg != null && x.GetParameters().Length == 1));
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            object[] pass = args;
            if (args.Length == 0 && m.GetParameters().Length == 1) pass = new[] { dynamicArg };
            try { m.Invoke(target, pass); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static GameObject prefabs;

        /// <summary>A prefab: an active template kept under an inactive holder, so it never runs but clones of it are active.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            if (prefabs == null) { prefabs = new GameObject("[prefabs]"); prefabs.SetActive(false); }
            var go = UI(name, prefabs.transform, components);
            return go;
        }

        /// <summary>Called by Scenes before each build: the prefab holder belongs to one scene.</summary>
        internal static void NewScene() { prefabs = null; }

        /// <summary>Sets a field or property by name (private too) on a game component.</summary>
        public static void Set(object target, string member, object value)
        {
            var t = target.GetType();
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (; t != null; t = t.BaseType)
            {
                var fi = t.GetField(member, f | BindingFlags.DeclaredOnly);
                if (fi != null) { fi.SetValue(target, value); return; }
                var pi = t.GetProperty(member, f | BindingFlags.DeclaredOnly);
                if (pi != null && pi.CanWrite) { pi.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        /// <summary>
        /// The end board's four rows under end, each an Image (art optional) holding a name and a score Text. Numbered rows and
        /// texts count from 0 (Place0 with Name0 and Score0); otherwise the rows count from 1 and hold plain "Name" and "Score".
        /// </summary>
        public static void EndBoard(Transform end, string row, string sprite, bool numbered, out GameObject[] rows, out Text[] names, out Text[] scores)
        {
            rows = new GameObject[4]; names = new Text[4]; scores = new Text[4];
            for (int i = 0; i < 4; i++)
            {
                rows[i] = Image(end, row + (numbered ? i : i + 1), sprite).gameObject;
                names[i] = Text(rows[i].transform, numbered ? "Name" + i : "Name");
                scores[i] = Text(rows[i].transform, numbered ? "Score" + i : "Score");
            }
        }

        /// <summary>
        /// MainGameController's four team slots under parent: a flag Image, an initials Text and a name Text each, named prefix + i;
        /// slot by slot (each in a container slot + i when slot is given), or grouped: the four flags, then the initials, then the names.
        /// </summary>
        public static void TeamSlots(MainGameController mgc, Transform parent, bool grouped = false, string flag = "Flag", string initial = "Initial", string name = "Name", string slot = null)
        {
            mgc.PopupFlags = new Image[4]; mgc.TeamInitials = new Text[4]; mgc.PlayerNames = new Text[4];
            for (int n = 0; n < 12; n++)
            {
                int i = grouped ? n % 4 : n / 3;
                switch (grouped ? n / 4 : n % 3)
                {
                    case 0: mgc.PopupFlags[i] = Image(slot == null ? parent : UI(slot + i, parent).transform, flag + i); break;
                    case 1: mgc.TeamInitials[i] = Text(mgc.PopupFlags[i].transform.parent, initial + i); break; // beside its flag
                    default: mgc.PlayerNames[i] = Text(mgc.PopupFlags[i].transform.parent, name + i); break;
                }
            }
        }

        /// <summary>The daily best under parent (hidden unless shown): the player's name and score Texts.</summary>
        public static void DailyScore(MainGameController mgc, Transform parent, bool shown = false, string name = "dailyScoreUserName", string score = "dailyScoreScores")
        {
            mgc.DailyScore = UI("DailyScore", parent);
            if (!shown) Inactive(mgc.DailyScore);
            mgc.dailyScoreUserName = Text(mgc.DailyScore.transform, name);
            mgc.dailyScoreScores = Text(mgc.DailyScore.transform, score);
        }

        /// <summary>A static box collider in world space (center and size), tagged as the scripts look it up.</summary>
        public static GameObject Box(string name, string tag, Vector3 center, Vector3 size, bool trigger = true)
        {
            var go = Obj(name, null, typeof(BoxCollider));
            go.tag = tag;
            go.transform.position = center;
            var b = go.GetComponent<BoxCollider>();
            b.size = size;
            b.isTrigger = trigger;
            return go;
        }

        /// <summary>The same box given by its lowest and highest corners.</summary>
        public static GameObject Between(string name, string tag, Vector3 min, Vector3 max, bool trigger = true)
        {
            return Box(name, tag, (min + max) * 0.5f, max - min, trigger);
        }

        /// <summary>The music kept across loads and faded out at the end, and the end music it looks up by name; returns the music.</summary>
        public static AudioSource Music()
        {
            var bg = Obj("backgroundsound", null, typeof(AudioSource), typeof(BGSoundDontDestroy));
            bg.GetComponent<BGSoundDontDestroy>().EndMenuSound = Add<AudioSource>("Endsound");
            return bg.GetComponent<AudioSource>();
        }

        /// <summary>The end screen's next (hidden until a match goes on), score board, restart and menu buttons.</summary>
        public static void EndButtons(MainGameController mgc, Transform end)
        {
            mgc.next = Inactive(Button(end, "nextButtonPressed", mgc, "nextButtonPressed").gameObject);
            mgc.board = Button(end, "ScoreBoard", mgc, "ScoreBoard").gameObject;
            Button(end, "restart", mgc, "restart");
            Button(end, "menu", mgc, "menu");
        }

        /// <summary>The end screen's Facebook pair: [0] the share button, shown when logged in, [1] the login button otherwise.</summary>
        public static void FaceBookButtons(MainGameController mgc, Transform end, string share = "ShareOnFb")
        {
            mgc.FaceBookButtons = new[] { Button(end, share, mgc, "ShareOnFb"), Button(end, "FaceBookLogIn", mgc, "FaceBookLogIn") };
            Bind(mgc.FaceBookButtons[1].onClick, () => mgc, "CheckLoginAfterTime"); // then the share button replaces it
        }

        /// <summary>The pause menu's buttons: close (on the event's manager), restart and menu.</summary>
        public static void PauseButtons(Transform menu, MonoBehaviour man, MainGameController mgc)
        {
            Button(menu, "pauseClose", man, "pauseClose");
            Button(menu, "restart", mgc, "restart");
            Button(menu, "menu", mgc, "menu");
        }

        /// <summary>The tutorial's opening message, hidden at the start: its text and the button that starts the event (TutorialMassageEnd of man).</summary>
        public static Canvas TutorialCanvas(MonoBehaviour man, string message, string text = "TutorialMessage", string name = "TutorialCanvas")
        {
            var c = Canvas(name, null, false);
            Text(c.transform, text, message);
            Button(c.transform, "TutorialMassageEnd", man, "TutorialMassageEnd");
            return c;
        }

        /// <summary>The practice challenge, hidden at the start: its text, the unit of the score, and the button that starts the round.</summary>
        public static void ChallengeCanvas(MainGameController mgc, string unit, string name = "ChallengeCanvas", string unitName = "UnitUI")
        {
            mgc.ChallengeCanvas = Canvas(name, null, false);
            mgc.ChallengeText = Text(mgc.ChallengeCanvas.transform, "ChallengeText");
            mgc.UnitUI = Text(mgc.ChallengeCanvas.transform, unitName, unit);
            Button(mgc.ChallengeCanvas.transform, "PracticeChallengeoff", mgc, "PracticeChallengeoff");
        }

        /// <summary>The practice result's cooldown: a Text with a Timer for event gameId, counting in the game scene.</summary>
        public static GameObject Timer(Transform parent, string name, int gameId)
        {
            var t = Text(parent, name).gameObject.AddComponent<Timer>();
            t.GameId = gameId;
            t.inGame = true;
            return t.gameObject;
        }
    }
}
