// Part of the host that plays Unity's part: the builder of scene "menu" (build index 1), the main menu and its screens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class MenuScene
    {
        /// <summary>
        /// Unlike the event scenes, the menu registers a real build index, 1.
        /// </summary>
        public static void Register() { Scenes.Add("menu", 1, Make); }

        // Menu[0..7] of gameControllerNew: 0 main, 1 mode select, 2 game select, 3 team select, 4 profile, 5 loading, 6 exit, 7 scoreboard.
        static readonly string[] Screens = { "MainMenu", "ModeSelect", "GameSelect", "TeamSelect", "Profile", "Loading", "Exit", "ScoreBoard" };

        // Button name = the gameControllerNew method it calls, per screen (a back button is named after MenuMethod or proclose).
        static readonly string[][] Buttons =
        {
            new[] { "PlayGame", "SelectTeam", "profile", "scoreCard", "exit", "showAchievment", "InviteOnFB" },
            new[] { "profile", "SelectTeam", "MenuMethod" },
            new[] { "playSelectedGames", "proclose" },
            new[] { "TeamSelectMethod", "MenuMethod" },
            new[] { "proclose" },
            new[] { "crossmultiplayer" },
            new[] { "quit", "MenuMethod" },
            new[] { "MenuMethod" },
        };

        /// <summary>The events' names, from the data the splash loads before the menu.</summary>
        static string[] GameNames()
        {
            // Take(7) caps the list at seven events even if the data holds more. With fewer
            // events, every per-event array in GameSelect and the skills buttons shrink to match.
            // GameDirector.instance and its dataModel must already be set, or this line throws.
            return GameDirector.instance.dataModel.games.Take(7).Select(g => g.name).ToArray();
        }

        /// <summary>
        /// Make builds all the canvases first, then the team list, then every screen's generic
        /// buttons, then each screen's own parts.
        /// </summary>
        static void Make()
        {
            var cam = Build.Obj("Main Camera", null, typeof(Camera));
            cam.tag = "MainCamera";
            var manager = Build.Obj("_manager");
            var gc = manager.AddComponent<gameControllerNew>();
            gc.MainCamera = cam.GetComponent<Camera>();
            // BGMusics[0] is the menu music and [1] the game-select music, both AudioSources under
            // the manager.
            gc.BGMusics = new[] { Build.Add<AudioSource>("MenuMusic", manager.transform), Build.Add<AudioSource>("GameSelectMusic", manager.transform) };
            gc.MenuHeroObj = Build.Obj("Hero", null, typeof(MenuHero));
            gc.menuAnim = Build.Obj("menuAnim");

            // gc.Menu[i] and screen[i] follow Screens[i]. Only canvas 0, the main menu, is built
            // with true.
            gc.Menu = new GameObject[Screens.Length];
            var screen = new Transform[Screens.Length];
            for (int i = 0; i < Screens.Length; i++)
            {
                var c = Build.Canvas(Screens[i], null, i == 0);
                gc.Menu[i] = c.gameObject;
                screen[i] = c.transform;
            }
            // The typed fields take the Canvas components of Menu 3 to 7, so they and Menu point
            // at the same objects.
            gc.TeamSelect = gc.Menu[3].GetComponent<Canvas>();
            gc.Profile = gc.Menu[4].GetComponent<Canvas>();
            gc.LoadingCanvas = gc.Menu[5].GetComponent<Canvas>();
            gc.exitCanvas = gc.Menu[6].GetComponent<Canvas>();
            gc.highScore = gc.Menu[7].GetComponent<Canvas>();
            // Team select is built before the profile: its Start picks the team the profile's bars need.
            TeamSelect(gc, screen[3]);
            // Buttons is indexed by the same i as Screens, so the two arrays must keep eight
            // entries in step, or Buttons[i] goes out of range. For example, on screen 6 "quit"
            // becomes a button calling gc.quit.
            for (int i = 0; i < Screens.Length; i++)
                foreach (var b in Buttons[i]) Build.Button(screen[i], b, gc, b);

            // Each screen's own parts come after the generic buttons. Screen 3 was already built
            // above.
            MainMenu(gc, screen[0]);
            ModeSelect(gc, screen[1]);
            GameSelect(gc, screen[2]);
            Profile(gc, screen[4]);
            // The loading screen holds a single text for the multiplayer status.
            gc.MultiplayerStatus = Build.Text(screen[5], "MultiplayerStatus");
            // PopUps has one entry: the hidden BackPanel on the exit screen.
            gc.PopUps = new[] { Build.Inactive(Build.UI("BackPanel", screen[6])) };
            ScoreBoard(gc, screen[7]);
        }

        /// <summary>
        /// MainMenu adds the watermark, the Google sign-in pair, the sign-in spinner and the
        /// settings toggle with its slide-out buttons.
        /// </summary>
        static void MainMenu(gameControllerNew gc, Transform s)
        {
            gc.Watermark = Build.Inactive(Build.Image(s, "Watermark", "Watermark").gameObject);
            // GoogleSignIn and GoogleSignOut call the same methods as GmailSignIn and GmailSignOut
            // below, so both pairs exist side by side.
            gc.GoogleSignIn = Build.Button(s, "googleSignIn", gc, "googleSignIn").gameObject;
            gc.GoogleSignOut = Build.Button(s, "googleSignOut", gc, "googleSignOut").gameObject;
            gc.SignInLoading = Build.Inactive(Build.UI("SignInLoading", s));
            // The settings toggle slides out its buttons: mute, Facebook in/out, Google in/out.
            gc.SettingButton = Build.Toggle(s, "Setting", false, gc, "Setting").gameObject;
            // fb is a delegate that is never invoked in this code, so no FBscript.instance value
            // is read while the menu is built.
            Func<object> fb = () => FBscript.instance;
            gc.muteButton = Build.Toggle(s, "muteSound", false, gc, "muteSound");
            // FacebookButtons[0] logs out and [1] logs in. GmailButtons keeps the same order: [0]
            // out and [1] in.
            gc.FacebookButtons = new[] { Build.Button(s, "FBLogout", fb, "Logout"), Build.Button(s, "FBLogin", fb, "FBlogin") };
            gc.GmailButtons = new[] { Build.Button(s, "GmailSignOut", gc, "googleSignOut"), Build.Button(s, "GmailSignIn", gc, "googleSignIn") };
            // SettingMenuButtons has five entries in this order: mute, FBLogout, FBLogin,
            // GmailSignOut, GmailSignIn.
            gc.SettingMenuButtons = new[] { gc.muteButton.gameObject }.Concat(gc.FacebookButtons.Select(b => b.gameObject))
                .Concat(gc.GmailButtons.Select(b => b.gameObject)).ToArray();
            // The settings button sits in a corner; its buttons stand in a column above it, where the slide takes them.
            gc.SettingButton.transform.position = new Vector3(1200, 60, 0);
            // Button k sits 100 above the one before it: k = 0 at y 160 and k = 4 at y 560, all at
            // x 1200.
            for (int k = 0; k < gc.SettingMenuButtons.Length; k++) gc.SettingMenuButtons[k].transform.position = new Vector3(1200, 160 + 100 * k, 0);
            // All five start hidden.
            foreach (var b in gc.SettingMenuButtons) b.SetActive(false);
        }

        static void ModeSelect(gameControllerNew gc, Transform s)
        {
            gc.SelectedTeamText = Build.Text(s, "SelectedTeamText");
            // The two MultiSelect buttons pass 0 and 2 to the same method.
            Build.Button(s, "MultiSelect0", gc, "MultiSelect", 0);
            Build.Button(s, "MultiSelect2", gc, "MultiSelect", 2);
            // The mode panel: single or multiplayer, the opponent count, and Play (bound by MultiSelect).
            var mode = Build.Inactive(Build.UI("Selection_Mode", s)).transform;
            gc.Selection_Mode = mode.gameObject;
            // The ToggleGroup keeps SinglePlayer and MultiPlayer exclusive, with SinglePlayer
            // starting on.
            var modeGroup = mode.gameObject.AddComponent<ToggleGroup>();
            var single = Build.Toggle(mode, "SinglePlayer", true, gc, null);
            // A change on MultiPlayer calls two methods: EnableOrDisablePlayerOption through the
            // toggle's own binding, and setMultiCheck through the extra Bind.
            var multi = Build.Toggle(mode, "MultiPlayer", false, gc, "EnableOrDisablePlayerOption");
            Build.Bind(multi.onValueChanged, () => gc, "setMultiCheck");
            single.group = modeGroup; multi.group = modeGroup;
            gc.SinglePlayerCheck = single.gameObject;
            gc.MultiPlayerCheck = multi.gameObject;
            var count = Build.UI("PlayerCount", mode);
            // The player-count group allows all toggles to be off. playerSelection[i] holds
            // Players(i + 1), and all three start off and not interactable.
            gc.PlayerSelectToggle = count.AddComponent<ToggleGroup>();
            gc.PlayerSelectToggle.allowSwitchOff = true;
            gc.playerSelection = new Toggle[3];
            for (int i = 0; i < 3; i++)
            {
                var t = Build.Toggle(count.transform, "Players" + (i + 1), false, gc, null);
                t.group = gc.PlayerSelectToggle;
                t.interactable = false;
                gc.playerSelection[i] = t;
            }
            gc.PlayButton = Build.Button(mode, "PlayButton", gc, null);
            // The sign-in popup starts hidden and holds its prompt text, a Google button and a
            // close button.
            var signIn = Build.Inactive(Build.UI("SignInPopUp", s)).transform;
            gc.SignInPopUp = signIn.gameObject;
            Build.Text(signIn, "SignInPopUpText", "Sign in with Google to play multiplayer.");
            // LoadingSignGoogle's click is bound to googleSignIn and also, through Bind, to
            // LoadingSignGoogle.
            var go = Build.Button(signIn, "LoadingSignGoogle", gc, "googleSignIn");
            Build.Bind(go.onClick, () => gc, "LoadingSignGoogle");
            Build.Button(signIn, "closeGoogleSignInPopUp", gc, "closeGoogleSignInPopUp");
        }

        /// <summary>
        /// GameSelect builds one carousel card per name from GameNames, so every per-event array
        /// here is sized n.
        /// </summary>
        static void GameSelect(gameControllerNew gc, Transform s)
        {
            var names = GameNames();
            int n = names.Length;
            gc.Title = new[] { Build.Text(s, "Title", "Choose Game") };
            var content = Build.UI("Content", s);
            var order = content.AddComponent<Buttons_order_Menu>();
            order.Manager = gc;
            order.bar = Build.UI("Scrollbar", s).AddComponent<Scrollbar>();
            // ButtonBase[0] is the plain card base and [1] the selected one.
            order.ButtonBase = new[] { Build.Sprite("NewGameUI/Profile_Screen/base"), Build.Sprite("NewGameUI/Profile_Screen/selected") };
            order.Buttons = new GameObject[n]; order.ButtonsInnerObjects = new GameObject[n]; order.ButtonstextTitle = new GameObject[n];
            gc.GameSelectButtons = new Button[n]; gc.GameSelectButtonsLocks = new Image[n]; gc.TimerText = new GameObject[n];
            gc.SkillsOfGames = new GameObject[n]; gc.SelectedGamesButton = new GameObject[n];
            float w = Screen.width;
            for (int i = 0; i < n; i++)
            {
                // One carousel card per event: Game<i> calls Buttons_order_Menu.Toggle(i).
                var b = Build.Button(content.transform, "Game" + i, order, "Toggle", i);
                // Cards are placed in screen space 0.3 of the width apart, starting at the centre.
                // On a 1000-wide screen, card 0 is at x 500, card 1 at 800, card 2 at 1100 and
                // card 3 at 1400.
                b.transform.position = new Vector3(w / 2 + i * 0.3f * w, Screen.height / 2f, 0);
                // Script is the card's component: ButtonId ties it to index i, and ContentObject
                // to the shared content row.
                var card = b.gameObject.AddComponent<Script>();
                card.ButtonId = i;
                card.ContentObject = content;
                card.InnerObjects = Build.Image(b.transform, "Inner" + i).gameObject;
                // The icon's sprite path ends in the card's index.
                card.GameImage = Build.Image(card.InnerObjects.transform, "Icon" + i, "NewGameUI/Selection_Screen/game_selection_base/" + i);
                card.GameTitle = Build.Text(card.InnerObjects.transform, "Title" + i, names[i]);
                if (i > 2) { card.InnerObjects.SetActive(false); b.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f); } // scrolled away: only card 2 crosses into the right arrow
                order.Buttons[i] = b.gameObject; order.ButtonsInnerObjects[i] = card.InnerObjects; order.ButtonstextTitle[i] = card.GameTitle.gameObject;
                gc.GameSelectButtons[i] = b;
                // GameSelectButtonsLocks[i] belongs to card i and starts hidden.
                gc.GameSelectButtonsLocks[i] = Build.Image(b.transform, "Lock" + i, "Lock");
                gc.GameSelectButtonsLocks[i].gameObject.SetActive(false);
                // The timer text carries a Timer with GameId i, then starts hidden in
                // gc.TimerText.
                var timer = Build.Text(b.transform, "Timer" + i).gameObject;
                timer.AddComponent<Timer>().GameId = i;
                gc.TimerText[i] = Build.Inactive(timer);
                gc.SkillsOfGames[i] = Build.UI("Skills" + i, b.transform);
                // Mark<i> holds a hidden SelectedGame image, and gc.SelectedGamesButton[i] is the
                // Mark object itself.
                gc.SelectedGamesButton[i] = Build.UI("Mark" + i, b.transform);
                Build.Inactive(Build.Image(gc.SelectedGamesButton[i].transform, "SelectedGame").gameObject);
            }
            // The side arrows (0 right, 1 left) show the neighbouring events; the scripts bind them.
            string[] side = { "SideRight", "SideLeft" };
            // All five side-arrow arrays have two entries: index 0 for the right arrow and 1 for
            // the left.
            order.SideButtons = new GameObject[2]; order.SideButtonsInnerImageObjects = new GameObject[2]; order.SideButtonsInnerTextObjects = new GameObject[2];
            order.LockImages = new Image[2]; order.BlackBox = new GameObject[2];
            for (int k = 0; k < 2; k++)
            {
                // The side buttons get no method here.
                var sb = Build.Button(s, side[k], order, null);
                order.SideButtons[k] = sb.gameObject;
                order.SideButtonsInnerImageObjects[k] = Build.Image(sb.transform, side[k] + "Image").gameObject;
                order.SideButtonsInnerTextObjects[k] = Build.Text(sb.transform, side[k] + "Title").gameObject;
                order.LockImages[k] = Build.Image(sb.transform, side[k] + "Lock", "Lock");
                order.LockImages[k].gameObject.SetActive(false);
                order.BlackBox[k] = Build.Inactive(Build.Image(sb.transform, side[k] + "BlackBox").gameObject);
            }
            // The left arrow starts hidden, since card 0 is centred with no card to its left.
            order.SideButtons[1].SetActive(false);
            // The chosen events in order, as small buttons (Selected<k> unregisters its event).
            order.SelectedGames = new GameObject[n];
            // n hidden small buttons, Selected0 to Selected(n - 1), one per event that can be
            // chosen, with no method bound here.
            for (int k = 0; k < n; k++) order.SelectedGames[k] = Build.Inactive(Build.Button(s, "Selected" + k, order, null).gameObject);
        }

        static void TeamSelect(gameControllerNew gc, Transform s)
        {
            var list = Build.UI("TeamList", s);
            var view = list.AddComponent<TeamListView>();
            view.toggleGroup = list.AddComponent<ToggleGroup>();
            view.toggleGroup.allowSwitchOff = true; // the chosen team can be switched off again, leaving none
            // Cells are spaced 179 apart, counted from FirstCell.
            view.HorizontalSpacing = 179;
            view.FirstCellTransform = (RectTransform)Build.UI("FirstCell", s).transform;
            // The cell prefab carries an Image, a Toggle and a CellTeamButton. The view is given
            // its Toggle, not the GameObject.
            var cell = Build.Prefab("TeamCell", typeof(Image), typeof(Toggle), typeof(CellTeamButton));
            var ctb = cell.GetComponent<CellTeamButton>();
            ctb.toggle = cell.GetComponent<Toggle>();
            ctb.flag = Build.Image(cell.transform, "Flag");
            ctb.teamName = Build.Text(cell.transform, "Name");
            view.cellPrefab = ctb.toggle;
        }

        /// <summary>
        /// Profile builds the skill bars, the skills popup and one skills button per event. In the
        /// lite edition with seven events, skills0 and skills1 stay interactable and skills2 to
        /// skills6 are locked.
        /// </summary>
        static void Profile(gameControllerNew gc, Transform s)
        {
            // The same setSkillstBars serves as gc.SetSkillBarsPracticeArea and gets gc's
            // GameObject as its manager.
            var bars = Build.UI("SkillBars", s).AddComponent<setSkillstBars>();
            gc.SetSkillBarsPracticeArea = bars;
            bars.manager = gc.gameObject;
            bars.BarPrefab = Build.Prefab("Bar");
            bars.FirstCellTransform = (RectTransform)Build.UI("FirstBar", s).transform;
            // The vertical step is negative, -60, and the horizontal step is 23.
            bars.vertivalSpacing = -60; bars.HorizontalSpacing = 23;
            // SkillPrefab gets the bar sprite and is also gc.SkillBarImage: the same Image.
            bars.SkillPrefab = Build.Prefab("SkillBar", typeof(Image)).GetComponent<Image>();
            bars.SkillPrefab.sprite = Build.Sprite("NewGameUI/Profile_Screen/bar");
            gc.SkillBarImage = bars.SkillPrefab;
            bars.SkillIconPrefab = Build.Prefab("SkillIcon", typeof(Image)).GetComponent<Image>();
            bars.SkillButtonPrefab = Build.Prefab("SkillButton", typeof(Image), typeof(Button)).GetComponent<Button>();
            bars.TeamCharacter = Build.Image(s, "TeamCharacter");
            bars.TeamSelect_GameSelect = Build.Image(s, "TeamFlag");
            // ScrollBar is a GameObject carrying a Scrollbar, not the component itself.
            bars.ScrollBar = Build.UI("ProfileScrollbar", s, typeof(Scrollbar));
            // UpButton and DownButton call the methods of the same names on the bars.
            Build.Button(s, "UpButton", bars, "UpButton");
            Build.Button(s, "DownButton", bars, "DownButton");
            // The skills popup ("add") with its practice button (bound by skills()).
            var add = Build.Inactive(Build.UI("SkillsPopUp", s)).transform;
            // The popup is stored in gc.add and starts hidden.
            gc.add = add.gameObject;
            gc.PracticeButton = Build.Button(add, "PracticeButton", gc, null);
            // One skills button per event opens the popup (skills(i)); the lite edition's locked events have theirs locked.
            for (int i = 0; i < GameNames().Length; i++)
                Build.Button(s, "skills" + i, gc, "skills", i).interactable = !(GameDirector.instance.LiteVersion && i >= 2);
            // skillClose sits inside the popup and calls gc.skillClose.
            Build.Button(add, "skillClose", gc, "skillClose");
        }

        static void ScoreBoard(gameControllerNew gc, Transform s)
        {
            // Each tab is { button name, label }, and calls[i] is its method. The third tab,
            // ScoreBoardSignIn, calls googleSignIn instead of a method of its own name.
            string[][] tabs = { new[] { "FriendsScoreBoard", "World" }, new[] { "LocalScoreBoard", "Local" }, new[] { "ScoreBoardSignIn", "Sign in with Google" } };
            string[] calls = { "FriendsScoreBoard", "LocalScoreBoard", "googleSignIn" };
            // ScoreBoardsButtons[i] is the tab built from tabs[i].
            gc.ScoreBoardsButtons = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                var b = Build.Button(s, tabs[i][0], gc, calls[i]);
                Build.Text(b.transform, tabs[i][0] + "Text", tabs[i][1]);
                gc.ScoreBoardsButtons[i] = b.gameObject;
            }
            // The event tabs Board<i> (one on at a time) call SideMenuCalls(i).
            var tabGroup = Build.UI("BoardTabs", s).AddComponent<ToggleGroup>();
            // Seven event tabs, Board0 to Board6, share one group with only Board0 on. This count
            // is fixed at 7, matching GameNames' cap rather than its actual length.
            gc.GameSelectionButtons = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                var t = Build.Toggle(tabGroup.transform, "Board" + i, i == 0, gc, "SideMenuCalls", i);
                t.group = tabGroup;
                gc.GameSelectionButtons[i] = t.gameObject;
            }
            // Rows is the transform the leaderboard rows go under, and the loading image starts
            // hidden.
            gc.LeaderBoardScoreTransform = Build.UI("Rows", s).transform;
            gc.LeaderBoardLoading = Build.Image(s, "LeaderBoardLoading", "Loading");
            gc.LeaderBoardLoading.gameObject.SetActive(false);
            gc.LeaderBoardScroll = Build.UI("LeaderBoardScroll", s).AddComponent<Scrollbar>();
            // UserScorePanel is a hidden row on the screen. ScoreElement is a row prefab with no
            // parent.
            gc.UserScorePanel = Build.Inactive(Row(s, "UserScorePanel"));
            gc.ScoreElement = Row(null, "ScoreElement");
        }

        /// <summary>A leaderboard row (the ScoreElement prefab when parent is null).</summary>
        static GameObject Row(Transform parent, string name)
        {
            // A null parent yields a prefab; otherwise a UI object is built under the parent. Both
            // carry an Image.
            var row = parent == null ? Build.Prefab(name, typeof(Image)) : Build.UI(name, parent, typeof(Image));
            // The row's script gets its user image and its rank, name, score and unit texts.
            var r = row.AddComponent<LeaderBoardButtonScript>();
            r.userImageToSet = Build.Image(row.transform, "UserImage");
            r.PosstionOfPlayer = Build.Text(row.transform, "Rank");
            r.Name = Build.Text(row.transform, "Name");
            r.Score = Build.Text(row.transform, "Score");
            r.Unit = Build.Text(row.transform, "Unit");
            // imagesToSet[0] is the plain row sprite and [1] the user's row sprite.
            r.imagesToSet = new[] { Build.Sprite("NewGameUI/LeaderBoard/row"), Build.Sprite("NewGameUI/LeaderBoard/row_user") };
            return row;
        }
    }
}
