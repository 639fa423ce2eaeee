// Part of the host that plays Unity's part: the builder of scene "Hurdle Race" (event 1, 110 m over rows of hurdles against three AI runners).
using UnityEngine;

namespace Host
{
    public static class HurdleRaceScene
    {
        public static void Register() { Scenes.Add("Hurdle Race", -1, Make); }

        // HurdleManeger lays its rows at x = 730 ... 890 in the lanes below, on a track whose top is at y = Track.
        public const float Start = 700f, Finish = 910f, Track = 7.2f;
        static readonly float[] Lanes = { -8.84f, -7f, -5.2f, -3.3f };

        static void Make()
        {
            var cam = Build.Obj("Main Camera", null, typeof(Camera));
            cam.tag = "MainCamera";
            Build.Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            var manager = new GameObject("_mnager");
            Build.Box("Ground", "ground", new Vector3((Start + Finish) / 2f, Track - 0.5f, -6f), new Vector3(Finish - Start + 100f, 1f, 8f), false);

            // The runners first: AIHurdle subscribes to the gun in its Start, before the manager hides them in practice and tutorial.
            var hero = Runner("Hero", Lanes[0]);
            hero.tag = "Hero";
            var run = hero.AddComponent<hudleHeroNew>();
            hero.AddComponent<InputHandler>();
            run.child = hero;
            run.hintTextPos = new[] { Build.Obj("hintTextPos0").transform, Build.Obj("hintTextPos1").transform };
            var players = new GameObject[4];
            players[0] = hero;
            for (int i = 1; i < 4; i++)
            {
                players[i] = Runner("AI" + i, Lanes[i]);
                var ai = players[i].AddComponent<AIHurdle>();
                ai.AI1 = i == 1; ai.AI2 = i == 2; ai.AI3 = i == 3;
            }

            var hm = manager.AddComponent<HurdleManeger>();
            run.man = hm;
            var gc = manager.AddComponent<MainGameController>();
            var timer = manager.AddComponent<timerTwo>();
            var esc = manager.AddComponent<enemySpeedController>();
            esc.HundredTenHurdleRace = true; esc.AI = new[] { players[1], players[2], players[3] }; esc.hero = hero;
            hm.Players = players;
            hm.Hero = hero;
            hm.rafree = Build.Obj("rafree", null, typeof(Animator));
            hm.FoulRafree = Build.Obj("FoulRafree", null, typeof(Animator));
            gc.Player = hero; gc.MainCamera = cam;
            gc.PlayersMaterials = players;
            hm.hurdle = Hurdle();
            Build.Obj("Hurdle", null, typeof(AudioSource));

            Build.Box("FinishLine", "end", new Vector3(Finish + 2f, Track + 1f, -6f), new Vector3(6f, 4f, 8f));
            Build.Box("SpeedUpZone", "SpeedUp", new Vector3(Finish - 15f, Track + 1f, -6f), new Vector3(6f, 4f, 8f));
            Build.Obj("ribben").transform.position = new Vector3(Finish, Track, -6f);
            Build.Music();

            RaceScene.Screens(hm, run, gc, timer, "TeamselectionCanvas", 1);
            // The tutorial's closing lines and messages, slid off before the restart.
            var done = hm.TutorialCompleteCanvas.transform;
            hm.LinesTutorial = new[] { Build.Image(done, "LineTutorial0"), Build.Image(done, "LineTutorial1") };
            hm.msgsTutorial = new[] { Build.UI("msgTutorial0", done), Build.UI("msgTutorial1", done) };
        }

        static GameObject Runner(string name, float z)
        {
            var go = Build.Obj(name, null, typeof(Animator), typeof(SkinnedMeshRenderer), typeof(Rigidbody));
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(0.6f, 1.6f, 0.6f);
            box.center = new Vector3(0f, 0.8f, 0f);
            go.transform.position = new Vector3(Start, Track, z);
            go.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
            return go;
        }

        /// <summary>
        /// The hurdle prefab (its root at the row's point): the "hurdle" trigger a few units ahead of the bar (AI jump, tutorial hint),
        /// the solid bar ("hurdle", hurdle_down) at knee height, and the "HurdleCrossCount" trigger above it.
        /// </summary>
        static GameObject Hurdle()
        {
            var root = Build.Prefab("hurdle", typeof(Animator));
            root.transform.position = new Vector3(-100f, 0f, 0f);
            var ahead = Build.Obj("JumpZone", root.transform, typeof(BoxCollider));
            ahead.tag = "hurdle";
            ahead.transform.localPosition = new Vector3(-3.5f, 0.3f, 0f);
            ahead.transform.localScale = new Vector3(1f, 2f, 1.2f);
            ahead.GetComponent<BoxCollider>().isTrigger = true;
            var bar = Build.Obj("Bar", root.transform, typeof(MeshCollider));
            bar.tag = "hurdle";
            bar.transform.localPosition = new Vector3(0f, 0.3f, 0f);
            bar.transform.localScale = new Vector3(0.2f, 0.2f, 1.2f);
            bar.AddComponent<hurdle_down>().parentHurdle = root;
            var over = Build.Obj("CrossCount", root.transform, typeof(BoxCollider));
            over.tag = "HurdleCrossCount";
            over.transform.localPosition = new Vector3(0f, 1.6f, 0f);
            over.transform.localScale = new Vector3(0.4f, 2f, 1.2f);
            over.GetComponent<BoxCollider>().isTrigger = true;
            return root;
        }
    }
}
