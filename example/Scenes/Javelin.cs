// Part of the host that plays Unity's part: the builder of scene "javlin" (event 3, the javelin: three throws, the scene reloading between turns).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class JavelinScene
    {
        public static void Register() { Scenes.Add("javlin", -1, Make); }

        // The run-up goes toward -x from x = 0 (the hero turned y = 90, so its local back is world -x); 335 units make 10 m.
        static void Make()
        {
            Build.Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            var manager = Build.Obj("GameManager", null, typeof(MainGameController), typeof(JTController));
            var mgc = manager.GetComponent<MainGameController>();
            var jt = manager.GetComponent<JTController>();

            // Cameras: [0] follows the run-up, [1] follows the javelin.
            var follow = Build.Obj("Main Camera", null, typeof(Camera), typeof(cameraFollow));
            follow.tag = "MainCamera";
            follow.GetComponent<cameraFollow>().cameraJavlin = true;
            follow.GetComponent<cameraFollow>().CamTransforms = Build.Obj("CamStart");
            var javCam = Build.Obj("JavCamera", null, typeof(Camera), typeof(JavCam));
            jt.cams = new[] { follow.GetComponent<Camera>(), javCam.GetComponent<Camera>() };

            // The hero, with the javelin in its hand; the rivals only exist for pause (they never throw).
            var hero = Build.Obj("Player", null, typeof(Animator), typeof(heroJavelinThrow), typeof(InputJT));
            hero.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            var box = hero.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 50f, 0f);
            box.size = new Vector3(20f, 100f, 20f);
            hero.AddComponent<Rigidbody>().isKinematic = true;
            var h = hero.GetComponent<heroJavelinThrow>();
            h.man = jt;
            h.cams = jt.cams;
            h.cameraEffect = jt.cams[0];
            h.hand = Build.Obj("hand", hero.transform);
            h.hand.transform.localPosition = new Vector3(0f, 90f, 0f);
            var javelin = Build.Obj("Javelin", h.hand.transform, typeof(BoxCollider), typeof(JavScript));
            // Long along its local z (world x while held) and as long as the hero is deep, so the hero gets its enters from both boxes in one step.
            javelin.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 20f);
            h.javilin = new[] { javelin };
            jt.JavelinPosition = javelin;
            jt.players = new GameObject[4];
            jt.players[0] = hero;
            for (int i = 1; i < 4; i++) jt.players[i] = Build.Inactive(Build.Obj("AI" + i, null, typeof(JavlinAIScript)));
            var js = javelin.GetComponent<JavScript>();
            js.man = jt;
            js.javCamera = javCam.GetComponent<JavCam>();
            js.Players = jt.players;
            mgc.Player = hero;

            // Trigger slabs, wide in z: the angle area, the foul line (tall, so every throw passes it), the start of the measure, the landing field.
            Slab("AngleSetArea", -900f, -800f, 0f, 300f);
            Slab("Faul", -1300f, -1270f, 0f, 10000f);
            Slab("ScoresStart", -1300f, -1290f, 0f, 10000f);
            Slab("end", -30000f, -1300f, -1000f, 0f);

            Build.Music();
            jt.FoulRafree = Build.Obj("FoulRafree", null, typeof(Animator));
            jt.Timer = Build.Timer(null, "Timer", 3);
            mgc.PlayersMaterials = new GameObject[4];
            for (int i = 0; i < 4; i++) mgc.PlayersMaterials[i] = Build.Obj("Material" + i, null, typeof(MeshRenderer));
            jt.MarkFlags = new GameObject[3];
            for (int i = 0; i < 3; i++) jt.MarkFlags[i] = Build.Inactive(Build.Obj("MarkFlag" + i));

            // The game's HUD: speed bar, angle meter, timer, hints, the turn board, the result image and pause.
            var hud = Build.Canvas("GameCanvas").transform;
            h.barContainer = Build.UI("barContainer", hud);
            h.progressBar = Build.Image(h.barContainer.transform, "progressBar").gameObject;
            h.angleContainer = Build.UI("angleContainer", hud);
            h.NewTestAngle = Build.UI("NewTestAngle", h.angleContainer.transform).GetComponent<RectTransform>();
            h.AngleText = Build.Text(h.angleContainer.transform, "AngleText");
            h.TimerContainer = Build.UI("TimerContainer", hud);
            h.TimerBar = Build.Image(h.TimerContainer.transform, "TimerBar").gameObject;
            h.TimerBar.GetComponent<Image>().fillAmount = 0f;
            h.hintText = Build.Text(hud, "hintText").gameObject;
            h.Tap_Image = Build.Inactive(Build.Image(hud, "Tap_Image", "tap").gameObject);
            h.TutorialTapToContinue = Build.Inactive(Build.Text(hud, "TutorialTapToContinue", "Tap to continue").gameObject).GetComponent<Text>();
            h.TutorialRefaree = Build.Inactive(Build.Image(hud, "TutorialRefaree", "referee").gameObject).GetComponent<Image>();
            h.TutorialBox = Build.Inactive(Build.Image(hud, "TutorialBox").gameObject).GetComponent<Image>();
            h.TutorialText = Build.Text(h.TutorialBox.transform, "TutorialText");
            jt.gameImage = Build.Image(hud, "gameImage");
            jt.gameImage.enabled = false;
            jt.ScoreBoard = Build.Inactive(Build.UI("ScoreBoard", hud));
            jt.HeroTurnScors = new Text[3];
            for (int i = 0; i < 3; i++) jt.HeroTurnScors[i] = Build.Text(jt.ScoreBoard.transform, "Turn" + (i + 1));
            Build.DailyScore(mgc, hud, shown: true);
            Build.Button(hud, "pause", jt, "pause");

            var pause = Build.Canvas("PauseCanvas", null, false);
            jt.PauseCanvas = pause;
            jt.PauseMenu = Build.UI("PauseMenu", pause.transform);
            Build.PauseButtons(jt.PauseMenu.transform, jt, mgc);

            // The intro: the four teams.
            jt.SelectedTeamCanvas = Build.Canvas("TeamSelectedCanvas", null, false);
            Build.TeamSlots(mgc, jt.SelectedTeamCanvas.transform);

            // The end board: the best throw ranked against the rivals, and its buttons.
            var end = Build.Canvas("EndCanvas", null, false);
            jt.EndCanvas = mgc.EndingCanvas = end;
            Build.EndBoard(end.transform, "Row", null, false, out jt.endMenuScoreImages, out jt.Names, out jt.Scores);
            Build.EndButtons(mgc, end.transform);
            Build.Button(end.transform, "ShareOnFb", mgc, "ShareOnFb");
            Build.FaceBookButtons(mgc, end.transform, "FaceBookShare");
            mgc.Loading = jt.Loading = Build.Canvas("Loading", null, false);

            // Practice: the challenge (PracticeChallengeoff starts the round) and the result with its cooldown.
            Build.ChallengeCanvas(mgc, "M");
            jt.Practice = Build.Canvas("PracticeCanvas", null, false);
            jt.PracticeHeading = Build.Text(jt.Practice.transform, "PracticeHeading");
            jt.PracticeStaminaImage = Build.Image(jt.Practice.transform, "PracticeStaminaImage");
            jt.PracticeMenuButtons = new[] { Build.Button(jt.Practice.transform, "menu", mgc, "menu"), Build.Button(jt.Practice.transform, "ScoreBoard", mgc, "ScoreBoard"), Build.Button(jt.Practice.transform, "ShareOnFb", mgc, "ShareOnFb") };
            jt.Timer.transform.SetParent(jt.Practice.transform, false);

            // The tutorial: its message (TutorialMassageEnd starts the run-up) and the closing banner.
            jt.TutorialCanvas = Build.TutorialCanvas(jt, "Tap rapidly to run, then tap to throw", "TutorialMassage");
            jt.TutorialCompleteCanvas = Build.Canvas("TutorialCompleteCanvas", null, false);
            jt.TutorialCompleteImage = Build.Inactive(Build.Image(jt.TutorialCompleteCanvas.transform, "TutorialCompleteImage", "TutorialComplete").gameObject).GetComponent<Image>();
            jt.ContinueTutorial = Build.Button(jt.TutorialCompleteCanvas.transform, "ContinueTutorial", jt, "StartResetCoroutine");
            jt.LinesTutorial = new[] { Build.Image(jt.TutorialCompleteCanvas.transform, "Line0"), Build.Image(jt.TutorialCompleteCanvas.transform, "Line1") };
            jt.msgsTutorial = new[] { Build.UI("Msg0", jt.TutorialCompleteCanvas.transform), Build.UI("Msg1", jt.TutorialCompleteCanvas.transform) };
        }

        static void Slab(string tag, float x0, float x1, float y0, float y1)
        {
            Build.Between(tag, tag, new Vector3(x0, y0, -5000f), new Vector3(x1, y1, 5000f));
        }
    }
}
