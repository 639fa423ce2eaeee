// Part of the host that plays Unity's part: the builder of scene "lifting" (weight lifting, event 5).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class LiftingScene
    {
        /// <summary>
        /// Registered as "lifting" with -1, like the discus scene.
        /// </summary>
        public static void Register() { Scenes.Add("lifting", -1, Make); }

        /// <summary>
        /// Many builds n objects through make, naming each one name plus its index and storing
        /// element i at index i. Many(t, "Turn", 3, ...) gives Turn0, Turn1 and Turn2; n = 0 gives
        /// an empty array.
        /// </summary>
        static T[] Many<T>(Transform parent, string name, int n, Func<Transform, string, T> make)
        {
            var a = new T[n];
            for (int i = 0; i < n; i++) a[i] = make(parent, name + i);
            return a;
        }

        /// <summary>
        /// Off hides the image's GameObject and returns the same image, so a build call can be
        /// wrapped inline inside an array initializer.
        /// </summary>
        static Image Off(Image i) { i.gameObject.SetActive(false); return i; }

        static void Make()
        {
            // The camera first: its Start subscribes to the manager's events, which the manager's Start raises.
            var cam = Build.Obj("LiftCam", null, typeof(Camera), typeof(liftingCamScript));
            cam.tag = "MainCamera";
            var camScript = cam.GetComponent<liftingCamScript>();
            // startCam and gameCam are two more Camera objects, but the script keeps only their
            // transforms.
            camScript.startCam = Build.Obj("StartCam", null, typeof(Camera)).transform;
            camScript.gameCam = Build.Obj("GameCam", null, typeof(Camera)).transform;

            // liftMenager and MainGameController share one GameObject. The camera script, hero and
            // input all receive that GameObject rather than either component.
            var manager = Build.Obj("LiftManager", null, typeof(liftMenager), typeof(MainGameController));
            var lm = manager.GetComponent<liftMenager>();
            var mc = manager.GetComponent<MainGameController>();
            camScript.Manager = manager;

            // The lifter carries its logic, its Animator and a SkinnedMeshRenderer on one object.
            // Its clips come from Clips below.
            var lifter = Build.Obj("Lifter", null, typeof(HeroWeightLifting), typeof(Animator), typeof(SkinnedMeshRenderer));
            var hero = lifter.GetComponent<HeroWeightLifting>();
            hero.man = manager;
            Clips(lifter.GetComponent<Animator>());
            camScript.hero = lifter;

            // The input object starts inactive and holds both the lifter and the manager.
            var input = Build.Inactive(Build.Obj("LiftInput", null, typeof(InputLiftingHero)));
            input.GetComponent<InputLiftingHero>().Hero = lifter;
            input.GetComponent<InputLiftingHero>().Man = manager;
            lm.hero = lifter;
            // Five player entries: the input object first, then three empty AI objects, then the
            // lifter itself last.
            lm.PlayersScripts = new[] { input, Build.Obj("AI1"), Build.Obj("AI2"), Build.Obj("AI3"), lifter };

            Build.Obj("Box381", null, typeof(BoxCollider));
            Build.Obj("click", null, typeof(AudioSource));

            // The rod in the lifter's hands; the plates are built under weightParent at Pos_1..5, one pair per slot.
            hero.hand = Build.Obj("hand", lifter.transform);
            var rod = Build.Obj("rod", lifter.transform, typeof(Rigidbody));
            // Kinematic, so gravity and collisions leave the rod where the lifter holds it.
            rod.GetComponent<Rigidbody>().isKinematic = true;
            hero.rod = rod;
            // weightParent sits under the rod, so plates built under it move with the rod.
            lm.weightParent = Build.Obj("weights", rod.transform);
            // slots[i] holds the left and right transforms of slot i + 1. For example, slots[2] is
            // { Pos_3L, Pos_3R } and goes to lm.Pos_3.
            var slots = new Transform[5][];
            for (int i = 0; i < 5; i++)
                slots[i] = new[] { Build.Obj("Pos_" + (i + 1) + "L", rod.transform).transform, Build.Obj("Pos_" + (i + 1) + "R", rod.transform).transform };
            lm.Pos_1 = slots[0]; lm.Pos_2 = slots[1]; lm.Pos_3 = slots[2]; lm.Pos_4 = slots[3]; lm.Pos_5 = slots[4];
            // The plate sizes ascend. WeightPrefebs[i] is the prefab for plates[i], so index 3 is
            // "Plate 10kg" and index 5 is "Plate 60kg".
            string[] plates = { "1.25", "2.5", "5", "10", "25", "60" };
            lm.WeightPrefebs = new GameObject[plates.Length];
            for (int i = 0; i < plates.Length; i++)
            {
                var p = Build.Prefab("Plate " + plates[i] + "kg", typeof(Rigidbody), typeof(wieght));
                // Each plate prefab is kinematic as well, like the rod.
                p.GetComponent<Rigidbody>().isKinematic = true;
                lm.WeightPrefebs[i] = p;
            }

            // Weight choice: + and - held down (pointer down and up), then Play.
            var weight = Build.Canvas("WeightCanvas", null, false);
            lm.WieghtCanvas = weight;
            lm.TotalWeightText = Build.Text(weight.transform, "TotalWeight");
            // Both weight buttons are built with no target or method, so their click binds
            // nothing. The added CallingFuntionOnMouseDownLifting components get the manager, and
            // addBtton = true is the only setting that marks the add button apart from the remove
            // button.
            var add = Build.Button(weight.transform, "AddWeight", null, null).gameObject.AddComponent<CallingFuntionOnMouseDownLifting>();
            add.Man = manager;
            add.addBtton = true;
            var remove = Build.Button(weight.transform, "RemoveWeight", null, null);
            remove.gameObject.AddComponent<CallingFuntionOnMouseDownLifting>().Man = manager;
            // Only the remove button is stored on the manager.
            lm.removeButton = remove;
            // Play calls lm.PlayGame.
            lm.Play = Build.Button(weight.transform, "Play", lm, "PlayGame");

            // The intro: the teams, or the earlier turns' scores.
            var selected = Build.Canvas("PlayerSelectedCanvas", null, false);
            lm.PlayerSelectedCanvas = selected;
            // Team slots are built with grouped: true here, instead of the named children the
            // discus scene passes.
            Build.TeamSlots(mc, selected.transform, grouped: true);
            // Four Team objects with MeshRenderers, children of the lifter.
            mc.PlayersMaterials = Many(lifter.transform, "Team", 4, (t, n) => Build.Obj(n, t, typeof(MeshRenderer)));

            // The lifting screen.
            var hud = Build.Canvas("LiftingHUD");
            lm.ScoreBoard = Build.Inactive(Build.UI("ScoreBoard", hud.transform));
            // Three turn texts, Turn0 to Turn2, under the hidden scoreboard.
            lm.HeroTurnScors = Many(lm.ScoreBoard.transform, "Turn", 3, (t, n) => Build.Text(t, n));
            // gameImage stays active here, unlike in the discus scene.
            lm.gameImage = Build.Image(hud.transform, "gameImage").gameObject;
            // Build.Sprite is passed as the converter. The sprite order Ready, Lift, Steady,
            // Failed, NewRecord is fixed by this array.
            lm.gameStartImages = Array.ConvertAll(new[] { "Counting/Ready", "Counting/Lift", "Counting/Steady", "Counting/Failed", "Counting/NewRecord" }, Build.Sprite);
            Build.Button(hud.transform, "pause", lm, "pause");
            // progressBars holds two side containers: hero.BarContainers[0] is left and [1] is
            // right.
            var bars = Build.UI("progressBars", hud.transform);
            lm.progressBars = bars;
            var left = Build.UI("LeftBar", bars.transform);
            var right = Build.UI("RightBar", bars.transform);
            hero.BarContainers = new[] { left, right };
            // On each side, index 0 is the User fill and index 1 the Auto fill.
            hero.LeftSteminaBar = new[] { Build.Image(left.transform, "LeftUser"), Build.Image(left.transform, "LeftAuto") };
            hero.RightSteminaBar = new[] { Build.Image(right.transform, "RightUser"), Build.Image(right.transform, "RightAuto") };
            // barGlow runs right then left, the reverse of BarContainers, and both glows start
            // hidden.
            hero.barGlow = new[] { Off(Build.Image(right.transform, "RightGlow")), Off(Build.Image(left.transform, "LeftGlow")) };
            // All four fills start at 0, that is, empty.
            foreach (var b in new[] { hero.LeftSteminaBar[0], hero.LeftSteminaBar[1], hero.RightSteminaBar[0], hero.RightSteminaBar[1] }) b.fillAmount = 0f;
            // TapImage[0] is left and [1] is right, both hidden. TapText[i] is a child of
            // TapImage[i], so it hides with it.
            hero.TapImage = new[] { Off(Build.Image(hud.transform, "TapLeft", "tap")), Off(Build.Image(hud.transform, "TapRight", "tap")) };
            hero.TapText = new[] { Build.Text(hero.TapImage[0].transform, "TapText"), Build.Text(hero.TapImage[1].transform, "TapText") };
            // The swipe-up hint starts hidden.
            hero.SwipeUpObj = Build.Inactive(Build.Image(hud.transform, "SwipeUp", "swipe_up").gameObject);
            lm.lights = Build.Inactive(Build.UI("lights", hud.transform));
            // The lights container starts hidden, and its three lamps, Light0 to Light2, start
            // with the "off" sprite.
            hero.Lights = Many(lm.lights.transform, "Light", 3, (t, n) => Build.Image(t, n, "off"));
            lm.raceStartCanvas = Build.Canvas("raceStartCanvas", null, false);
            lm.raceStartText = Build.Text(lm.raceStartCanvas.transform, "raceStartText");
            lm.skipButton = Build.UI("skipButton", hud.transform);
            Build.DailyScore(mc, hud.transform);
            // Here the glow image sits on the HUD, not on the practice canvas.
            mc.GlowImage = Build.Inactive(Build.Image(hud.transform, "Glow").gameObject);

            // The tutorial prompts, closed by a tap.
            hero.TutorialReferee = Off(Build.Image(hud.transform, "TutorialReferee"));
            // Referee markers: 0 is out and 1 is in.
            hero.TutorialRefereeTransforms = new[] { Build.UI("RefereeOut", hud.transform).transform, Build.UI("RefereeIn", hud.transform).transform };
            hero.TutorialBox = Off(Build.Image(hud.transform, "TutorialBox"));
            hero.TutorialText = Build.Text(hero.TutorialBox.transform, "TutorialText");
            // Built with its text and then hidden.
            hero.TutorialTapToContinue = Build.Text(hud.transform, "TutorialTapToContinue", "Tap to continue");
            hero.TutorialTapToContinue.gameObject.SetActive(false);
            // Three tutorial messages, TutorialMsg0 to TutorialMsg2, one more than the discus
            // scene builds.
            hero.TutorialMsgImages = Many(hud.transform, "TutorialMsg", 3, (t, n) => Off(Build.Image(t, n)));
            lm.TutorialCanvas = Build.TutorialCanvas(lm, "Weight lifting tutorial");
            lm.TutorialCompleteCanvas = Build.Canvas("TutorialCompleteCanvas", null, false);
            // The completion image is hidden, on a canvas that is itself built with false.
            lm.TutorialCompleteImage = Off(Build.Image(lm.TutorialCompleteCanvas.transform, "TutorialComplete", "TutorialComplete"));
            lm.ContinueTutorial = Build.Button(lm.TutorialCompleteCanvas.transform, "ContinueTutorial", lm, "StartResetCoroutine");

            // Pause.
            lm.PauseCanvas = Build.Canvas("PauseCanvas", null, false);
            // The pause buttons go under PauseMenu.
            lm.PauseMenu = Build.UI("PauseMenu", lm.PauseCanvas.transform);
            Build.PauseButtons(lm.PauseMenu.transform, lm, mc);

            // The end board.
            var end = Build.Canvas("EndCanvas", null, false);
            lm.EndCanvas = end;
            mc.EndingCanvas = end;
            // Names, Scores and endMenuScoreImages are parallel arrays of four, with index i being
            // row i. They are built here with Many, where the discus scene uses Build.EndBoard.
            lm.Names = Many(end.transform, "Name", 4, (t, n) => Build.Text(t, n));
            lm.Scores = Many(end.transform, "Score", 4, (t, n) => Build.Text(t, n));
            lm.endMenuScoreImages = Many(end.transform, "Row", 4, (t, n) => Build.Image(t, n, "row").gameObject);
            Build.EndButtons(mc, end.transform);
            Build.FaceBookButtons(mc, end.transform);

            // Practice: the challenge, then the result with its cooldown timer.
            Build.ChallengeCanvas(mc, "KG");
            var practice = Build.Canvas("Practice", null, false);
            lm.Practice = practice;
            lm.PracticeHeading = Build.Text(practice.transform, "PracticeHeading");
            lm.PracticeStaminaImage = Build.Image(practice.transform, "PracticeStamina");
            // Practice buttons in index order: retry calls mc.restart, then menu calls mc.menu,
            // then ShareOnFb.
            lm.PracticeMenuButtons = new[] { Build.Button(practice.transform, "retry", mc, "restart"),
                Build.Button(practice.transform, "menu", mc, "menu"), Build.Button(practice.transform, "ShareOnFb", mc, "ShareOnFb") };
            // The practice timer is built with 5.
            lm.Timer = Build.Timer(practice.transform, "Timer", 5);
            // One loading canvas is shared by both controllers.
            var loading = Build.Canvas("LoadingCanvas", null, false);
            lm.LoadingCanvas = loading;
            mc.Loading = loading;
            // mc.Player is the lifter, assigned after every other part is in place.
            mc.Player = lifter;
        }

        /// <summary>
        /// The lifter's placeholder clips. The failed lifts end through their events: a throw plays ThrowRod and EndTurn, EndTurn sets
        /// "Lose", and the "Losing" clip calls CompleteTurn. Bool transitions go from named states, since a bool stays set.
        /// </summary>
        static void Clips(Animator a)
        {
            // Three looping idle states, each 2 long and named after its clip.
            foreach (var idle in new[] { "Idle", "Idle_1", "Idle_2" }) a.AddClip(idle, idle, 2f, true);
            // Each lift state lasts 1 and moves to Throw when the Throw parameter is set.
            foreach (var lift in new[] { "StraightLift", "LeftTiltingLift", "RightTiltingLift" })
            {
                a.AddClip(lift, 1f);
                a.AddTransition(lift, "Throw", "Throw");
            }
            // In either thrown state, ThrowRod fires at 1 and EndTurn at 1.8 of the clip's 2.
            a.AddClip("LeftThrown", 2f, (1f, "ThrowRod"), (1.8f, "EndTurn"));
            a.AddClip("RightThrown", 2f, (1f, "ThrowRod"), (1.8f, "EndTurn"));
            // NotAbleToLift only ends the turn, at 1.8.
            a.AddClip("NotAbleToLift", 2f, (1.8f, "EndTurn"));
            // Throw is one of these four sources, so it has two exits: Losing on Lose, and Win on
            // Win further down.
            foreach (var fail in new[] { "LeftThrown", "RightThrown", "NotAbleToLift", "Throw" }) a.AddTransition(fail, "Lose", "Losing");
            a.AddClip("Throw", 1f);
            a.AddTransition("Throw", "Win", "Win");
            // Losing lasts 1.5 and calls CompleteTurn at 1.4, just before the clip ends.
            a.AddClip("Losing", 1.5f, (1.4f, "CompleteTurn"));
            // Win uses the form with an explicit clip name and loops, so the lifter stays in Win.
            a.AddClip("Win", "Win", 2f, true);
        }
    }
}
