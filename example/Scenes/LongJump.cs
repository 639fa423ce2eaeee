// Part of the host that plays Unity's part: the builder of scene "Long Jump" (event 2), its manager, hero, course and canvases.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class LongJumpScene
    {
        public static void Register() { Scenes.Add("Long Jump", -1, Make); }

        // The course runs toward -x: the run-up ground, the angle area before the board, the foul line at x = -64.5 (where the
        // distance is measured from), then the pit ("end") at y = 395. One metre is 156 units.
        const float Line = -64.5f, Floor = 395f;

        static void Make()
        {
            var manager = Build.Obj("LJManager");
            var lj = manager.AddComponent<LongJumpManager>();
            var mgc = manager.AddComponent<MainGameController>();
            manager.AddComponent<InputLongJump>();

            // The player groups: the single-player hero; the multiplayer group is switched off in a single game.
            var multi = Build.Obj("MultiplayerManager").AddComponent<MutliplayerGameManagerTrunBase>();
            multi.PlayersSingle = Build.Obj("PlayersSingle");
            multi.PlayersMultiPlayer = Build.Obj("PlayersMultiPlayer");

            // In a match the hero is the multiplayer group's (InputLongJump looks it up by that name), and the opponents come from the prefab.
            bool match = MultiplayerController.Instance.multiCheck;
            multi.opponentPrefab = Build.Prefab("Opponent", typeof(Animator), typeof(SkinnedMeshRenderer), typeof(opponentLongJumpScript));
            var hero = Build.Obj(match ? "HeroMulti" : "HeroSingle", (match ? multi.PlayersMultiPlayer : multi.PlayersSingle).transform, typeof(Animator), typeof(SphereCollider), typeof(BoxCollider));
            hero.transform.position = new Vector3(1500f, Floor + 0.5f, -24f);
            hero.transform.rotation = Quaternion.Euler(0f, 90f, 0f); // local back = -x
            hero.AddComponent<Rigidbody>().isKinematic = true;
            hero.GetComponent<BoxCollider>().enabled = false;
            var h = hero.AddComponent<HeroLongJumpScript>();
            h.manager = lj;
            mgc.Player = hero;

            // The rivals: inactive, only paused and resumed (their results come from the hero's level).
            lj.players = new GameObject[4];
            lj.players[0] = hero;
            for (int i = 1; i < 4; i++)
            {
                var ai = Build.Inactive(Build.Obj("AI " + i, multi.PlayersSingle.transform, typeof(Animator)));
                var a = ai.AddComponent<LongJumpAI>();
                a.manager = lj;
                a.AI = new bool[3];
                a.AI[i - 1] = true;
                lj.players[i] = ai;
            }

            Course();
            lj.FoulRafree = Build.Obj("FoulRafree", null, typeof(Animator));

            var cam = Build.Obj("Main Camera", null, typeof(Camera));
            cam.tag = "MainCamera";
            var cl = cam.AddComponent<CamLongJump>();
            cl.Hero = hero;
            cl.Manager = manager;
            cl.AI = new[] { lj.players[1], lj.players[2], lj.players[3] };
            mgc.MainCamera = cam;

            Build.Music();

            GameCanvas(lj, h);
            Tutorial(lj, h);
            Boards(lj, mgc);
            Practice(lj, mgc);
        }

        /// <summary>A box of the course from its x and y edges, 200 units deep around the lanes' z = -24.</summary>
        static void Box(string name, string tag, bool trigger, float xMin, float xMax, float yMin, float yMax)
        {
            Build.Between(name, tag, new Vector3(xMin, yMin, -124f), new Vector3(xMax, yMax, 76f), trigger);
        }

        static void Course()
        {
            Box("RunUp", "ground", false, Line, 3000f, Floor - 50f, Floor);
            // The last metre before the board: slow motion, then about 80 units (0.3 s scaled) before the angle sweeps. It ends 10 units
            // short of the foul line: the hero's box collider, switched on at the line, would enter it again and restart the slow motion.
            Box("AngleSetArea", "AngleSetArea", true, Line + 10f, Line + 160f, Floor, Floor + 50f);
            Box("redBarDisable", "Untagged", true, Line + 160f, Line + 170f, Floor, Floor + 50f);
            Box("FoulLine", "FoulLine", true, Line - 1f, Line, Floor, Floor + 50f);
            Box("FaulJump", "FaulJump", true, Line - 30f, Line - 10f, Floor, Floor + 50f);
            // Short of the sand (one metre): a take-off at too low an angle lands here, a foul.
            Box("FaulZone", "Faul", true, Line - 156f, Line, Floor, Floor + 10f);
            Box("Pit", "end", false, -4000f, Line, Floor - 50f, Floor);
        }

        /// <summary>The running screen: the speed bar, the tap prompt, the angle meter and its timer, the turn board, pause.</summary>
        static void GameCanvas(LongJumpManager lj, HeroLongJumpScript h)
        {
            var c = Build.Canvas("GameCanvas").transform;
            h.barContainer = Build.UI("barContainer", c);
            h.progressBar = Build.Image(h.barContainer.transform, "progressBar").gameObject;
            h.Tap_Image = Build.Inactive(Build.Image(c, "Tap_Image", "NewGameUI/tap").gameObject);
            h.TapText = Build.Text(c, "TapText");
            h.angleContainer = Build.UI("angleContainer", c);
            h.AngleText = Build.Text(h.angleContainer.transform, "AngleText");
            h.NewTestAngle = Build.UI("NewTestAngle", h.angleContainer.transform).GetComponent<RectTransform>();
            h.TimerContainer = Build.UI("TimerContainer", c);
            h.TimerBar = Build.Image(h.TimerContainer.transform, "TimerBar").gameObject;
            h.hintText = Build.UI("hintText", c);
            h.DilogueBox = Build.Image(c, "DilogueBox");
            lj.gameImage = Build.Image(c, "gameImage");
            lj.skipButton = Build.Button(c, "skipButton", lj, "skipTurn").gameObject;
            lj.PauseMenu = Build.UI("PauseMenu", c);
            Build.Button(c, "pause", lj, "pause");

            var board = Build.Inactive(Build.UI("ScoreBoard", c));
            lj.ScoreBoard = board;
            lj.HeroTurnScors = new Text[3];
            lj.MarkFlags = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                lj.HeroTurnScors[i] = Build.Text(board.transform, "Jump" + (i + 1), "-");
                lj.MarkFlags[i] = Build.Inactive(Build.Obj("MarkFlag" + (i + 1)));
            }

            var pause = Build.Canvas("PauseCanvas", null, false);
            lj.PauseCanvas = pause;
            Build.PauseButtons(pause.transform, lj, lj.GetComponent<MainGameController>());
        }

        /// <summary>The tutorial: the intro canvas (its button starts the run), the referee's prompts closed by a tap, the completion image.</summary>
        static void Tutorial(LongJumpManager lj, HeroLongJumpScript h)
        {
            lj.TutorialCanvas = Build.TutorialCanvas(lj, "Tap fast to run, tap once in the angle area to jump.", "TutorialIntro");

            var prompt = Build.Canvas("TutorialPrompt").transform;
            h.TutorialRefaree = Build.Inactive(Build.Image(prompt, "TutorialRefaree").gameObject).GetComponent<Image>();
            h.TutorialBox = Build.Inactive(Build.Image(prompt, "TutorialBox").gameObject).GetComponent<Image>();
            h.TutorialText = Build.Text(h.TutorialBox.transform, "TutorialText");
            h.TutorialTapToContinue = Build.Inactive(Build.Text(prompt, "TutorialTapToContinue", "Tap to continue").gameObject).GetComponent<Text>();

            var done = Build.Canvas("TutorialCompleteCanvas", null, false);
            lj.TutorialCompleteCanvas = done;
            lj.TutorialCompleteImage = Build.Inactive(Build.Image(done.transform, "TutorialCompleteImage", "NewGameUI/Tutorial/complete").gameObject).GetComponent<Image>();
            lj.ContinueTutorial = Build.Button(done.transform, "ContinueTutorial", lj, "StartResetCoroutine");
            lj.LinesTutorial = new[] { Build.Image(done.transform, "LineTop"), Build.Image(done.transform, "LineBottom") };
            lj.msgsTutorial = new[] { Build.Text(done.transform, "MsgTop", "Well done!").gameObject, Build.Text(done.transform, "MsgBottom", "Tutorial complete").gameObject };
        }

        /// <summary>The players' canvas before the first jump and the end board, with MainGameController's four slots and its buttons.</summary>
        static void Boards(LongJumpManager lj, MainGameController mgc)
        {
            var sel = Build.Canvas("PlayerSelectedCanvas", null, false);
            lj.PlayerSelectedCanvas = sel;
            Build.TeamSlots(mgc, sel.transform);
            mgc.PlayersMaterials = new GameObject[4];
            for (int i = 0; i < 4; i++) mgc.PlayersMaterials[i] = Build.Obj("PlayerMaterial" + i, null, typeof(Renderer));

            var end = Build.Canvas("EndCanvas", null, false);
            lj.EndCanvas = end;
            mgc.EndingCanvas = end;
            Build.EndBoard(end.transform, "Row", null, false, out lj.endMenuScoreImages, out lj.Names, out lj.Scores);
            Build.EndButtons(mgc, end.transform);
            Build.FaceBookButtons(mgc, end.transform);

            Build.DailyScore(mgc, Build.Canvas("DailyBest").transform);
            mgc.Loading = Build.Canvas("Loading", null, false);
        }

        /// <summary>Practice: the challenge canvas (its button starts the run) and the result canvas with its countdown.</summary>
        static void Practice(LongJumpManager lj, MainGameController mgc)
        {
            Build.ChallengeCanvas(mgc, "M");

            var p = Build.Canvas("Practice", null, false);
            lj.Practice = p;
            lj.Loading = mgc.Loading;
            lj.PracticeHeading = Build.Text(p.transform, "PracticeHeading");
            lj.PracticeStaminaImage = Build.Image(p.transform, "PracticeStaminaImage");
            lj.Timer = Build.Timer(p.transform, "Timer", 2);
            // [0] after a loss, [1] and [2] after a win.
            lj.PracticeMenuButtons = new[] { Build.Button(p.transform, "menu", mgc, "menu"), Build.Button(p.transform, "ShareOnFb", mgc, "ShareOnFb"), Build.Button(p.transform, "menu", mgc, "menu") };
        }
    }
}
