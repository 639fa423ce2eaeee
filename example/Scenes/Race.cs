// Part of the host that plays Unity's part: the builder of scene "Race" (event 0, the 100 m sprint against three AI runners).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class RaceScene
    {
        public static void Register() { Scenes.Add("Race", -1, Make); }

        // The start line is x = 0; the runners face +x (rotated y = 270), one lane each.
        public const float Finish = 200f;

        static void Make()
        {
            var cam = Build.Obj("Main Camera", null, typeof(Camera));
            cam.tag = "MainCamera";
            Build.Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            var manager = new GameObject("_manager");

            // The runners first: their Start runs before the manager's (playerRunRace sets GameStop, AI subscribes to the gun).
            var hero = Runner("Hero", 0f);
            var run = hero.AddComponent<playerRunRace>();
            var ais = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                ais[i] = Runner("AI" + (i + 1), 2f * (i + 1));
                var ai = ais[i].AddComponent<AI>();
                ai.AI1 = i == 0; ai.AI2 = i == 1; ai.AI3 = i == 2;
            }

            // Multiplayer: the AI runners wait inactive; a single game turns them on, a match spawns a remote runner per opponent
            // from the prefab (a runner's model: no run script). Made before the race manager, whose Start hides the AIs in practice.
            var multi = Build.Obj("MultiplayerManager").AddComponent<MultiplayerGameManager>();
            multi.Players = ais;
            foreach (var a in ais) a.SetActive(false);
            multi.opponentPrefab = Build.Prefab("Opponent", typeof(Animator), typeof(SkinnedMeshRenderer));
            var rm = manager.AddComponent<raceManager>();
            var gc = manager.AddComponent<MainGameController>();
            var timer = manager.AddComponent<timerTwo>();
            var esc = manager.AddComponent<enemySpeedController>();
            var input = manager.AddComponent<RaceInputHandler>();
            run.man = rm;
            foreach (var a in ais) a.GetComponent<AI>().man = rm;
            input.player = run;
            esc.HundredMeterRace = true; esc.AI = ais; esc.hero = hero;
            rm.Players = new[] { hero, ais[0], ais[1], ais[2] };
            rm.mainCamera = cam;
            rm.rafree = Build.Obj("rafree", null, typeof(Animator));
            rm.FoulRafree = Build.Obj("FoulRafree", null, typeof(Animator));
            gc.Player = hero; gc.MainCamera = cam;
            gc.PlayersMaterials = rm.Players;

            // The finish across all lanes (thicker than a frame's step), the swipe zone before it, the ribbon and the sounds.
            Build.Box("FinishLine", "end", new Vector3(Finish + 2f, 0f, 3f), new Vector3(6f, 4f, 10f));
            Build.Box("SpeedUpZone", "SpeedUp", new Vector3(Finish - 40f, 0f, 3f), new Vector3(6f, 4f, 10f));
            Build.Obj("ribben").transform.position = new Vector3(Finish, 0, 3f);
            Build.Music();

            Screens(rm, run, gc, timer, "TeamSelectionCanvas", 0);
        }

        /// <summary>The HUD and the canvases both race managers share (fields of the same names), with their buttons bound as the scene binds them.</summary>
        internal static void Screens(MonoBehaviour man, MonoBehaviour run, MainGameController gc, timerTwo timer, string teamCanvas, int gameId)
        {
            // The hero's HUD: the tap hint and the tutorial dialog (its "tap to continue" starts hidden).
            var hud = Build.Canvas("HUD").transform;
            Build.Set(run, "hintText", Build.Text(hud, "hintText").gameObject);
            var box = Build.Inactive(Build.Image(hud, "TutorialBox").gameObject).GetComponent<Image>();
            Build.Set(run, "TutorialBox", box);
            Build.Set(run, "TutorialText", Build.Text(box.transform, "TutorialText"));
            var tapToContinue = Build.Text(hud, "TutorialTapToContinue", "Tap to continue");
            tapToContinue.gameObject.SetActive(false);
            Build.Set(run, "TutorialTapToContinue", tapToContinue);
            timer.timeText = Build.Text(hud, "TimeText");
            Build.Set(man, "raceStartText", Build.Text(hud, "raceStartText"));
            Build.Set(man, "gameImage", Build.Image(hud, "gameImage").gameObject);
            var startImages = new Sprite[6];
            Build.Set(man, "gameStartImages", startImages);
            string[] art = { "Ready", "Go", "Set", "Foul", "LevelUp", "NewRecord" };
            for (int i = 0; i < 6; i++) startImages[i] = Build.Sprite("NewGameUI/GameStart/" + art[i]);
            var rank = Build.Image(hud, "GameRank");
            rank.enabled = false;
            Build.Set(man, "GameRank", rank);
            Build.Button(hud, "pause", man, "pause");
            var timerObj = Build.Timer(hud, "PracticeTimer", gameId);
            Build.Set(man, "Timer", timerObj);

            // The canvases, all hidden at the start, with their buttons bound as the scene binds them.
            var teams = Build.Canvas("TeamSelectionCanvas", null, false);
            Build.Set(man, teamCanvas, teams);
            Build.Button(teams.transform, "startGame", man, "startGame");
            Build.Set(man, "TutorialCanvas", Build.TutorialCanvas(man, "Tap fast to run. Wait for the gun."));
            var tutorialDone = Build.Canvas("TutorialCompleteCanvas", null, false);
            Build.Set(man, "TutorialCompleteCanvas", tutorialDone);
            Build.Set(man, "TutorialCompleteImage", Build.Inactive(Build.Image(tutorialDone.transform, "TutorialCompleteImage", "NewGameUI/Tutorial/Complete").gameObject).GetComponent<Image>());
            Build.Set(man, "ContinueTutorial", Build.Button(tutorialDone.transform, "ContinueTutorial", man, "StartResetCoroutine"));

            var pause = Build.Canvas("Pause", null, false);
            Build.Set(man, "Pause", pause);
            var pauseMenu = Build.UI("PauseMenu", pause.transform);
            Build.Set(man, "PauseMenu", pauseMenu);
            Build.PauseButtons(pauseMenu.transform, man, gc);

            var endPopUp = Build.Canvas("EndPopUp", null, false);
            Build.Set(man, "endPopUp", endPopUp); gc.EndingCanvas = endPopUp;
            var menu = Build.UI("endPopUpMenu", endPopUp.transform).transform;
            Build.Set(man, "endPopUpMenu", menu.gameObject);
            // The teams (the player's first), then the places in finish order.
            Build.TeamSlots(gc, menu, name: "PlayerName", slot: "Team");
            Build.EndBoard(menu, "Place", "NewGameUI/New_Base/base", true, out var places, out var names, out var scores);
            Build.Set(man, "Names", names); Build.Set(man, "Scores", scores); Build.Set(man, "endMenuScoreImages", places);
            gc.TitleOfGame = Build.Text(menu, "TitleOfGame");
            Build.EndButtons(gc, menu);
            Build.Button(menu, "ShareOnFb", gc, "ShareOnFb");
            Build.FaceBookButtons(gc, menu, "ShareOnFbLoggedIn");
            Build.DailyScore(gc, hud, shown: true);

            var foul = Build.Canvas("Foul", null, false);
            Build.Set(man, "Foul", foul);
            Build.Text(foul.transform, "FoulText", "False start!");
            Build.Button(foul.transform, "restart", gc, "restart");
            Build.Button(foul.transform, "menu", gc, "menu");

            // Practice: the challenge first, then the result with retry (0), menu (1) and share (2).
            Build.ChallengeCanvas(gc, "Sec");
            gc.Total_Power = Build.Text(gc.ChallengeCanvas.transform, "Total_Power");
            gc.Total_Image = Build.Image(gc.ChallengeCanvas.transform, "Total_Image");
            var practice = Build.Canvas("Practice", null, false);
            Build.Set(man, "Practice", practice);
            Build.Set(man, "PracticeHeading", Build.Text(practice.transform, "PracticeHeading"));
            Build.Set(man, "PracticeStaminaImage", Build.Image(practice.transform, "PracticeStaminaImage"));
            Build.Set(man, "PracticeMenuButtons", new[] { Build.Button(practice.transform, "restart", gc, "restart"), Build.Button(practice.transform, "menu", gc, "menu"), Build.Button(practice.transform, "ShareOnFb", gc, "ShareOnFb") });
            timerObj.transform.SetParent(practice.transform, false);
            var loading = Build.Canvas("Loading", null, false);
            Build.Set(man, "Loading", loading); gc.Loading = loading;
        }

        static GameObject Runner(string name, float z)
        {
            var go = Build.Obj(name, null, typeof(Animator), typeof(BoxCollider), typeof(SkinnedMeshRenderer));
            go.transform.position = new Vector3(0f, 0f, z);
            go.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
            return go;
        }
    }
}
