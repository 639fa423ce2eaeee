// Part of the host that plays Unity's part: the builder of scene "Disk" (discus throw, the live set DiskManagerNew/DiskHeroNew/DiskNew).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class DiskScene
    {
        /// <summary>
        /// Registers the builder under the scene name "Disk" with -1 as its number, where the menu
        /// passes its build index 1.
        /// </summary>
        public static void Register() { Scenes.Add("Disk", -1, Make); }

        /// <summary>
        /// Make only creates objects and fills fields, calling no method of the manager, hero or
        /// disc. Several objects go to more than one owner, so a replaced object has to be
        /// reassigned everywhere it appears.
        /// </summary>
        static void Make()
        {
            var cam = Build.Obj("Main Camera", null, typeof(Camera));
            // Tagged MainCamera so Camera.main finds it. The same camera also goes to man.MainCam
            // and mc.MainCamera.
            cam.tag = "MainCamera";

            // The manager: its name is looked up by the hero and the disc.
            var manager = Build.Obj("_manager");
            // Both controllers share this GameObject. Each gets its own references below, and the
            // camera, end canvas and loading canvas are handed to both.
            var mc = manager.AddComponent<MainGameController>();
            var man = manager.AddComponent<DiskManagerNew>();
            man.MainCam = cam.GetComponent<Camera>();
            // There are four camera anchors, CamTransform0 to CamTransform3. Only anchors 1 to 3
            // get positions, so anchor 0 stays where Build.Obj leaves it.
            man.CamTransforms = new Transform[4];
            for (int i = 0; i < 4; i++) man.CamTransforms[i] = Build.Obj("CamTransform" + i).transform;
            // Anchors 1 and 2 are low and near (y 3, z -10 and z -6). Anchor 3 is the high, far
            // one (y 8, z -20).
            man.CamTransforms[1].position = new Vector3(6f, 3f, -10f);
            man.CamTransforms[2].position = new Vector3(4f, 3f, -6f);
            man.CamTransforms[3].position = new Vector3(0f, 8f, -20f);

            // The hero (faces -x), its hand holding the disc, its placeholder clips and their events.
            var hero = Build.Obj("Player", null, typeof(Animator), typeof(DiskHeroNew), typeof(DiskInputHandlerNew));
            var dh = hero.GetComponent<DiskHeroNew>();
            var anim = hero.GetComponent<Animator>();
            // Each tuple is (time, event name) on the clip. FirstLeft lasts 1.5, so
            // RightSwipeAllow fires a third of the way in at 0.5 and CheckRightSwipe at 1.2, 0.3
            // before the end.
            anim.AddClip("FirstLeft", "Take 0010", 1.5f, false, (0.5f, "RightSwipeAllow"), (1.2f, "CheckRightSwipe"));
            // Right fires CanSwipeLeftAgain at 0.4 and ThrowOrIdle at 1.2, and Throw fires
            // ThrowingStart at 0.3 and ThrowEnd at 1.4 of its 2. All three play once (false),
            // unlike Idle.
            anim.AddClip("Right", "Take 0011", 1.5f, false, (0.4f, "CanSwipeLeftAgain"), (1.2f, "ThrowOrIdle"));
            anim.AddClip("Throw", "Take 0012", 2f, false, (0.3f, "ThrowingStart"), (1.4f, "ThrowEnd"));
            anim.AddClip("Idle", "Idle", 1f, true);
            // Idle is the only looping clip, so the hero starts in a loop until another state is
            // played.
            anim.Play("Idle");
            // The hand sits 1.5 above the hero's origin. As the disc's parent, it carries the disc
            // with every move of the hero.
            var hand = Build.Obj("Hand", hero.transform);
            hand.transform.localPosition = new Vector3(0f, 1.5f, 0f);
            var disc = Build.Obj("Disc", hand.transform, typeof(BoxCollider), typeof(DiskNew));
            // A flat box 0.2 by 0.05 by 0.2, so the collider matches a disc lying flat.
            disc.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.05f, 0.2f);
            var dn = disc.GetComponent<DiskNew>();
            // Both effects are root objects rather than children of the disc, and both start
            // inactive. The same AirTrail instance is also given to the hero below.
            dn.AirTrail = Build.Inactive(Build.Obj("AirTrail", null, typeof(ParticleSystem))).GetComponent<ParticleSystem>();
            dn.Dust = Build.Inactive(Build.Obj("Dust", null, typeof(ParticleSystem))).GetComponent<ParticleSystem>();
            dh.man = man;
            dh.Disk = disc;
            dh.AirTrail = dn.AirTrail;
            // faceDirection is an empty child of the hero, so it turns with the hero.
            dh.faceDirection = Build.Obj("faceDirection", hero.transform);
            mc.Player = hero;
            mc.MainCamera = cam;
            // man.DiscPosition and dh.Disk are the same disc object.
            man.DiscPosition = disc;

            // The field: the distance starts at the circle's edge; the circle and behind it are foul, the sector is ground.
            Build.Between("ScoresStart", "ScoresStart", new Vector3(-1.5f, 0f, -50f), new Vector3(-1.2f, 50f, 50f));
            // The two floors meet at x = -1.5 with their tops at y 0. Ground spans x -300 to -1.5
            // and gets "ground"; Circle spans -1.5 to 50 and gets "Faul". A landing at x = -20
            // meets Ground, and one at x = 2 meets Circle.
            Build.Between("Ground", "ground", new Vector3(-300f, -1f, -100f), new Vector3(-1.5f, 0f, 100f), false);
            Build.Between("Circle", "Faul", new Vector3(-1.5f, -1f, -100f), new Vector3(50f, 0f, 100f), false);

            // The HUD: countdown image, speed bar, angle bar, swipe hints.
            var hud = Build.Canvas("HUDCanvas");
            // gameImage starts hidden. gameStartImages is an array read by position, so its order
            // Ready, Go, Foul, Throw, NewRecord is part of the wiring.
            man.gameImage = Build.Inactive(Build.Image(hud.transform, "gameImage").gameObject);
            man.gameStartImages = new[] { Build.Sprite("Counting/Ready"), Build.Sprite("Counting/Go"), Build.Sprite("Counting/Foul"), Build.Sprite("Counting/Throw"), Build.Sprite("Counting/NewRecord") };
            man.BarContainer = Build.Image(hud.transform, "BarContainer");
            // Hiding the speed bar container also hides the hero's Bar, which is built under it.
            man.BarContainer.gameObject.SetActive(false);
            dh.Bar = Build.Image(man.BarContainer.transform, "Bar");
            man.AngleBarContainer = Build.Image(hud.transform, "AngleBarContainer");
            // Index 0 is the out marker and 1 the in marker. Both are plain UI objects under the
            // HUD, not under the angle bar.
            man.AngleBarTransforms = new[] { Build.UI("AngleBarOut", hud.transform).transform, Build.UI("AngleBarIn", hud.transform).transform };
            // AngleText and NewTestAngle are children of AngleBarContainer, so they show and hide
            // with it.
            dh.AngleText = Build.Text(man.AngleBarContainer.transform, "AngleText");
            dh.NewTestAngle = Build.UI("NewTestAngle", man.AngleBarContainer.transform).GetComponent<RectTransform>();
            // SwipeImages[0] is the left hint and [1] the right one, both hidden at start.
            dh.SwipeImages = new[] { Build.Inactive(Build.Image(hud.transform, "SwipeLeft", "Swipe/Left").gameObject).GetComponent<Image>(),
                Build.Inactive(Build.Image(hud.transform, "SwipeRight", "Swipe/Right").gameObject).GetComponent<Image>() };
            // The animation bar container and its glow start hidden. The bar itself stays active
            // and appears as soon as the container is shown.
            dh.AnimationBarContainer = Build.Inactive(Build.Image(hud.transform, "AnimationBarContainer").gameObject).GetComponent<Image>();
            dh.AnimationBarGlow = Build.Inactive(Build.Image(dh.AnimationBarContainer.transform, "AnimationBarGlow").gameObject).GetComponent<Image>();
            dh.AnimationBarBar = Build.Image(dh.AnimationBarContainer.transform, "AnimationBarBar");
            man.TutorialCompleteImage = Build.Inactive(Build.Image(hud.transform, "TutorialCompleteImage").gameObject).GetComponent<Image>();
            // The pause button calls man.pause and is not stored anywhere.
            Build.Button(hud.transform, "pause", man, "pause");

            // The team screen of the first turn (MainGameController fills its flags, initials and names), and the daily best.
            man.PlayerSelectedCanvas = Build.Canvas("PlayerSelectedCanvas", null, false);
            var teams = man.PlayerSelectedCanvas.transform;
            mc.TitleOfGame = Build.Text(teams, "TitleOfGame");
            // The slots use the named children PopupFlag, TeamInitial and PlayerName under the
            // team canvas.
            Build.TeamSlots(mc, teams, flag: "PopupFlag", initial: "TeamInitial", name: "PlayerName");
            // Four PlayerMaterial objects with MeshRenderers, created at the root rather than
            // under the hero.
            mc.PlayersMaterials = new GameObject[4];
            for (int i = 0; i < 4; i++) mc.PlayersMaterials[i] = Build.Obj("PlayerMaterial" + i, null, typeof(MeshRenderer));
            Build.DailyScore(mc, hud.transform);

            // The scoreboard of the later turns.
            var board = Build.Inactive(Build.UI("ScoreBoard", hud.transform));
            man.ScoreBoard = board;
            // HeroTurnScors and MarkFlags are parallel, one entry per turn. For i from 0 to 2,
            // score i starts as "-" and flag i starts hidden.
            man.HeroTurnScors = new Text[3];
            man.MarkFlags = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                man.HeroTurnScors[i] = Build.Text(board.transform, "HeroTurnScore" + i, "-");
                man.MarkFlags[i] = Build.Inactive(Build.Obj("MarkFlag" + i));
            }
            // The foul referee gets an Animator, but no clips are added to it here.
            man.FoulRafree = Build.Obj("FoulRafree", null, typeof(Animator));
            // Two AudioSources under the manager, indexed 0 and 1.
            man.Sounds = new[] { Build.Obj("Sound0", manager.transform, typeof(AudioSource)), Build.Obj("Sound1", manager.transform, typeof(AudioSource)) };

            // The end board and its buttons.
            var end = Build.Canvas("EndCanvas", null, false);
            man.EndCanvas = end;
            mc.EndingCanvas = end;
            // EndBoard builds the rows and writes the score images, names and score texts straight
            // into the manager's three fields through its out parameters.
            Build.EndBoard(end.transform, "ScoreRow", "New_Base/ai_Score", true, out man.endMenuScoreImages, out man.Names, out man.Scores);
            Build.EndButtons(mc, end.transform);
            Build.FaceBookButtons(mc, end.transform);
            mc.Loading = Build.Canvas("Loading", null, false);
            man.LoadingCanvas = mc.Loading;

            // Pause.
            man.PauseCanvas = Build.Canvas("PauseCanvas", null, false);
            // The pause buttons go under PausePlateForm. The three PauseTransforms are its
            // siblings on the canvas.
            man.PausePlateForm = Build.UI("PausePlateForm", man.PauseCanvas.transform);
            man.PauseTransforms = new Transform[3];
            for (int i = 0; i < 3; i++) man.PauseTransforms[i] = Build.UI("PauseTransform" + i, man.PauseCanvas.transform).transform;
            Build.PauseButtons(man.PausePlateForm.transform, man, mc);

            // Practice: the challenge, then the result with the cooldown timer.
            Build.ChallengeCanvas(mc, "M");
            man.Practice = Build.Canvas("PracticeCanvas", null, false);
            man.PracticeHeading = Build.Text(man.Practice.transform, "PracticeHeading");
            man.PracticeStaminaImage = Build.Image(man.Practice.transform, "PracticeStaminaImage");
            // The practice timer is built with 6, where the lifting scene uses 5.
            man.Timer = Build.Timer(man.Practice.transform, "Timer", 6);
            man.PracticeMenuButtons = new[] { Build.Button(man.Practice.transform, "menu", mc, "menu"),
                Build.Button(man.Practice.transform, "menu", mc, "menu"), Build.Button(man.Practice.transform, "ShareOnFb", mc, "ShareOnFb") };
            // These practice result parts are fields of MainGameController, although they sit on
            // the manager's practice canvas.
            mc.GlowImage = Build.Inactive(Build.Image(man.Practice.transform, "GlowImage").gameObject);
            mc.Total_Image = Build.Image(man.Practice.transform, "Total_Image");
            mc.Total_Power = Build.Text(man.Practice.transform, "Total_Power");

            // Tutorial: the opening message, the referee's hints, the completion screen.
            man.TutorialCanvas = Build.TutorialCanvas(man, "Discus Throw tutorial");
            dh.TutorialReferee = Build.Inactive(Build.Image(hud.transform, "TutorialReferee", "Tutorial/Referee").gameObject).GetComponent<Image>();
            // Referee markers: index 0 is out and 1 is in.
            dh.TutorialRefereeTransforms = new[] { Build.UI("RefereeOut", hud.transform).transform, Build.UI("RefereeIn", hud.transform).transform };
            dh.TutorialBox = Build.Inactive(Build.Image(hud.transform, "TutorialBox").gameObject).GetComponent<Image>();
            dh.TutorialText = Build.Text(dh.TutorialBox.transform, "TutorialText");
            // The tap prompt is built with its text and then hidden, so it stays invisible until
            // the tutorial shows it.
            dh.TutorialTapToContinue = Build.Text(hud.transform, "TutorialTapToContinue", "Tap to continue");
            dh.TutorialTapToContinue.gameObject.SetActive(false);
            // Two tutorial messages, swipe then angle, both hidden at start.
            dh.TutorialMsgImages = new[] { Build.Inactive(Build.Image(hud.transform, "TutorialMsg0", "Tutorial/Swipe").gameObject).GetComponent<Image>(),
                Build.Inactive(Build.Image(hud.transform, "TutorialMsg1", "Tutorial/Angle").gameObject).GetComponent<Image>() };
            man.TutorialCompleteCanvas = Build.Canvas("TutorialCompleteCanvas", null, false);
            // Continuing from the completion screen calls man.StartResetCoroutine.
            man.ContinueTutorial = Build.Button(man.TutorialCompleteCanvas.transform, "ContinueTutorial", man, "StartResetCoroutine");
        }
    }
}
