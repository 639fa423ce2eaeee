// Part of the host that plays Unity's part: the builder of scene "swimming" (event 4), a two-lap race against three AI swimmers.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class SwimmingScene
    {
        public static void Register() { Scenes.Add("swimming", -1, Make); }

        // The pool runs along -x from the start wall: blocks at x=0, the paddle zone (SpeedUp) and the turn area (AngleSetArea) at the far end.
        const float Length = 2000f, Lane = 10f;

        static void Make()
        {
            var man = Build.Obj("SwimManager", null, typeof(swimMenager), typeof(MainGameController), typeof(timerTwo));
            var sm = man.GetComponent<swimMenager>();
            var mgc = man.GetComponent<MainGameController>();
            var hud = Build.Canvas("HUD").transform;
            man.GetComponent<timerTwo>().timeText = Build.Text(hud, "Time");

            // Music kept across loads and faded out at the end, and the end-screen music.
            Build.Music().volume = 1f;

            // Pool: water surface, the start blocks, the end wall for the AI and the hero's finish trigger in front of it.
            Build.Box("Water", "Untagged", new Vector3(-Length / 2f, -5f, 1.5f * Lane), new Vector3(Length + 100f, 10f, 5f * Lane), false);
            for (int i = 0; i < 4; i++) Build.Box("Block" + i, "Untagged", new Vector3(0f, 0.5f, i * Lane), new Vector3(2f, 1f, 2f), false);
            Build.Box("RaceEnd", "Untagged", new Vector3(25f, 0f, 1.5f * Lane), new Vector3(10f, 20f, 5f * Lane), false);
            var endCheck = Build.Box("RaceEndHero", "Untagged", new Vector3(12f, 0f, 1.5f * Lane), new Vector3(14f, 20f, 5f * Lane));
            Build.Box("SpeedUp", "SpeedUp", new Vector3(-Length + 125f, 0f, 1.5f * Lane), new Vector3(100f, 20f, 5f * Lane));
            Build.Box("AngleSetArea", "AngleSetArea", new Vector3(-Length + 25f, 0f, 1.5f * Lane), new Vector3(50f, 20f, 5f * Lane));

            // Camera following the hero, and the end-of-race view.
            var cam = Build.Obj("Main Camera", null, typeof(Camera), typeof(cameraFollow));
            cam.tag = "MainCamera";
            var follow = cam.GetComponent<cameraFollow>();
            follow.cameraSwimming = true;
            follow.CamTransforms = Build.Obj("EndCamPos", null, typeof(Camera));
            mgc.MainCamera = cam;

            // The hero (facing +x, so its local back is the way out) and the three AI swimmers.
            var hero = Swimmer("HeroSwimmer", 0, typeof(SwimmingHero), typeof(SwimmingInputHandler));
            var sh = hero.GetComponent<SwimmingHero>();
            sh.man = sm;
            sh.cam = follow;
            sh.endCheck = endCheck;
            sh.progressBar = Build.Image(hud, "ProgressBar").gameObject;
            var box = Build.UI("DiveBar", hud, typeof(Scrollbar));
            sh.Box = box;
            sh.lapText = Build.Text(hud, "Lap");
            sh.TapImage = Build.Inactive(Build.Image(hud, "TapImage", "Tap").gameObject);
            sh.SwipeUpObj = new[] { Build.Inactive(Build.Image(hud, "SwipeLeft", "SwipeDown").gameObject), Build.Inactive(Build.Image(hud, "SwipeRight", "SwipeDown").gameObject) };
            var tut = Build.Canvas("TutorialHelp", hud).transform;
            sh.TutorialReferee = Build.Inactive(Build.Image(tut, "TutorialReferee", "Referee").gameObject).GetComponent<Image>();
            sh.TutorialRefereeTransforms = new[] { Build.UI("RefereeOut", tut).transform, Build.UI("RefereeIn", tut).transform };
            sh.TutorialBox = Build.Inactive(Build.Image(tut, "TutorialBox").gameObject).GetComponent<Image>();
            sh.TutorialText = Build.Text(sh.TutorialBox.transform, "TutorialText");
            sh.TutorialTapToContinue = Build.Text(tut, "TutorialTapToContinue", "Tap to continue");
            sh.TutorialTapToContinue.gameObject.SetActive(false);
            mgc.Player = hero;

            sm.hero = hero;
            sm.swimmingHeroScript = sh;
            sm.players = new GameObject[4];
            sm.players[0] = hero;
            for (int i = 1; i < 4; i++)
            {
                var ai = Swimmer("AI " + i, i, typeof(SwimmingAI)).GetComponent<SwimmingAI>();
                ai.AI1 = i == 1; ai.AI2 = i == 2; ai.AI3 = i == 3;
                ai.man = sm;
                sm.players[i] = ai.gameObject;
            }
            sm.FlagImages = sm.players.Select((p, i) => Build.Inactive(Build.Obj("Flag" + i, p.transform, typeof(SpriteRenderer))).GetComponent<SpriteRenderer>()).ToArray();
            sm.Breathing = sm.players.Select((p, i) => Build.Inactive(Build.Obj("Breathing" + i, p.transform, typeof(ParticleSystem))).GetComponent<ParticleSystem>()).ToArray();
            mgc.PlayersMaterials = sm.players.Select((p, i) => Build.Obj("Body" + i, p.transform, typeof(MeshRenderer))).ToArray();
            sm.rafree = Build.Obj("Referee", null, typeof(Animator));

            // Start: the team screen, the countdown image and the rank image.
            sm.SelectedTeamsCanvas = Build.Canvas("SelectedTeams", null, false);
            mgc.TitleOfGame = Build.Text(sm.SelectedTeamsCanvas.transform, "TitleOfGame");
            Build.TeamSlots(mgc, sm.SelectedTeamsCanvas.transform, grouped: true);
            mgc.Total_Image = Build.Image(sm.SelectedTeamsCanvas.transform, "PowerBar");
            mgc.Total_Power = Build.Text(sm.SelectedTeamsCanvas.transform, "Power");
            sm.gameImage = Build.Image(hud, "GameImage").gameObject;
            sm.gameStartImages = new[] { "Ready", "Go", "Set", "FalseStart", "NewRecord" }.Select(n => Build.Sprite("NewGameUI/Counting/" + n)).ToArray();
            sm.raceStartText = Build.Text(hud, "RaceStartText");
            sm.GameRank = Build.Image(hud, "GameRank");
            sm.GameRank.enabled = false;
            Build.DailyScore(mgc, hud, name: "DailyName", score: "DailyScore");
            mgc.GlowImage = Build.Inactive(Build.Image(hud, "GlowImage").gameObject);
            Build.Button(hud, "pause", sm, "pause");

            // Pause.
            sm.Pause = Build.Canvas("Pause", null, false);
            sm.PauseMenu = Build.UI("PauseMenu", sm.Pause.transform);
            Build.PauseButtons(sm.PauseMenu.transform, sm, mgc);

            // The end popup: places, names and times, and its buttons.
            sm.raceEnd = Build.Canvas("RaceEnd", null, false);
            mgc.EndingCanvas = sm.raceEnd;
            sm.endPopUpMenu = Build.UI("EndPopUp", sm.raceEnd.transform);
            var end = sm.endPopUpMenu.transform;
            Build.EndBoard(end, "Place", null, false, out sm.endMenuScoreImages, out sm.Names, out sm.Scores);
            Build.EndButtons(mgc, end);
            Build.FaceBookButtons(mgc, end);

            // False start.
            sm.foul = Build.Canvas("FoulPopUp", null, false);
            Build.Text(sm.foul.transform, "FoulText", "False start!");
            Build.Button(sm.foul.transform, "restart", mgc, "restart");
            Build.Button(sm.foul.transform, "menu", mgc, "menu");

            // Practice: the challenge (before the start) and the result.
            Build.ChallengeCanvas(mgc, "Sec", "Challenge", "Unit");
            sm.Practice = Build.Canvas("PracticeEnd", null, false);
            sm.PracticeHeading = Build.Text(sm.Practice.transform, "PracticeHeading");
            sm.PracticeStaminaImage = Build.Image(sm.Practice.transform, "Stamina");
            sm.Timer = Build.Timer(sm.Practice.transform, "Timer", 4);
            sm.PracticeMenuButtons = new[] { Build.Button(sm.Practice.transform, "TryAgain", mgc, "restart"), Build.Button(sm.Practice.transform, "Share", mgc, "ShareOnFb"),
                Build.Button(sm.Practice.transform, "Continue", mgc, "menu") };
            Build.Button(sm.Practice.transform, "menu", mgc, "menu");
            sm.Loading = mgc.Loading = Build.Canvas("Loading", null, false);

            // Tutorial: the opening message and the completion screen.
            sm.TutorialCanvas = Build.TutorialCanvas(sm, "Swimming: dive at the whistle, then swipe down left and right.", "TutorialMessage", "TutorialStart");
            sm.TutorialCompleteCanvas = Build.Canvas("TutorialComplete", null, false);
            sm.TutorialCompleteImage = Build.Inactive(Build.Image(sm.TutorialCompleteCanvas.transform, "TutorialCompleteImage", "TutorialComplete").gameObject).GetComponent<Image>();
            sm.ContinueTutorial = Build.Button(sm.TutorialCompleteCanvas.transform, "ContinueTutorial", mgc, "restart");
        }

        /// <summary>A swimmer on its start block in lane i: yawed 90 degrees, with body, head and physics as the scripts use them.</summary>
        static GameObject Swimmer(string name, int lane, params System.Type[] scripts)
        {
            var go = Build.Obj(name, null, typeof(Animator), typeof(Rigidbody), typeof(SphereCollider), typeof(BoxCollider));
            go.transform.position = new Vector3(0f, 1f, lane * Lane);
            go.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            // The head sphere: the scripts move its centre 0.17 down during the stroke, which stays within its contact depth on the water.
            go.GetComponent<SphereCollider>().center = new Vector3(0f, 0.5f, 0.03f);
            go.GetComponent<SphereCollider>().radius = 0.8f;
            go.GetComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
            // The water's drag: the dive's glide fades within a second.
            go.GetComponent<Rigidbody>().drag = 3f;
            foreach (var s in scripts) go.AddComponent(s);
            return go;
        }
    }
}
