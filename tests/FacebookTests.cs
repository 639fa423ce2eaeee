/*
 * Checks Facebook login, logout, sharing, invites and the achievements they unlock, either by
 * clicking through the menu or by calling the end screen's handlers directly. Online scopes make
 * the network available for their block. Logs captures the Debug.Log lines a block writes by
 * hooking Engine.Logged, so a share or invite is checked by its log text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FacebookTests
    {
        /// <summary>The game's Debug.Log lines while the action runs (the stand-in logs each Facebook call).</summary>
        static List<string> Logs(Action action)
        {
            var logs = new List<string>();
            // Only the message is kept; the log type is ignored.
            Action<string, LogType> hook = (msg, type) => logs.Add(msg);
            Engine.Logged += hook;
            try { action(); }
            finally { Engine.Logged -= hook; }
            // The finally above removes the hook even when the action throws, so later code adds
            // no lines to this list.
            return logs;
        }

        [Fact]
        public void LoginFromTheMenuWelcomesByFirstNameThenLogsOut()
        {
            // The login's first name is set through this variable; the finally below clears it so
            // other tests see none.
            Environment.SetEnvironmentVariable("FB_FIRST_NAME", "Ayesha");
            try
            {
                using (new Online())
                using (var game = new Game().Start())
                {
                    // Login is reached through Setting; the 2 s wait covers the login and the
                    // welcome canvas.
                    game.Do("click Setting", "click FBLogin", "wait 2");
                    var shown = game.Show();
                    Assert.Contains("canvas FBCanvas: texts \"Ayesha\"", shown);
                    Assert.Contains("FBLogout", shown);
                    // The welcome also loads the profile picture into the dialog image.
                    Assert.NotNull(FBscript.instance.DialogProfilePic.GetComponent<UnityEngine.UI.Image>().sprite);
                    // Closes the welcome first, then logs out.
                    game.Do("click CloseLogingCanvas", "click FBLogout", "wait 1");
                    shown = game.Show();
                    Assert.DoesNotContain("FBCanvas", shown);
                    Assert.Contains("FBLogin", shown);
                    Assert.False(FBscript.instance.IsLoggedIn);
                }
            }
            finally { Environment.SetEnvironmentVariable("FB_FIRST_NAME", null); }
        }

        [Fact]
        public void OfflineLoginShowsThePopupACancelledOneDoesNot()
        {
            using (var game = new Game().Start())
            {
                // An offline start shows the connection popup, closed here before the settings
                // open.
                game.Do("click errorMsgPopUpClose", "click Setting", "wait 1");
                // Output length before the click, so only text written after it is searched.
                int seen = game.Output.ToString().Length;
                game.Do("click FBLogin", "wait 2");
                Assert.Contains("internet is not available", game.Output.ToString().Substring(seen));
                Assert.False(FB.IsLoggedIn);
                game.Do("click errorMsgPopUpClose");
                using (new Online())
                {
                    seen = game.Output.ToString().Length;
                    // Makes the next login report a cancel; with the network up, no connection
                    // popup may appear, and the login button stays.
                    FB.NextLoginCancelled = true;
                    game.Do("click FBLogin", "wait 2");
                    Assert.DoesNotContain("internet is not available", game.Output.ToString().Substring(seen));
                    Assert.Contains("FBLogin", game.Show());
                }
            }
        }

        [Fact]
        public void EndScreenLoginButtonGivesWayToTheShareButtonThatSharesTheEvent()
        {
            using (new Online())
            using (var game = new Game().StartIn("Race"))
            {
                // Judging by the asserts, index 1 is the login button and index 0 the share
                // button, hidden until login.
                var buttons = UnityEngine.Object.FindObjectOfType<MainGameController>().FaceBookButtons;
                Assert.False(buttons[0].gameObject.activeSelf);
                // Invoking onClick calls the listeners directly, without click input.
                buttons[1].onClick.Invoke();
                game.Do("wait 3");
                Assert.True(buttons[0].gameObject.activeSelf);
                Assert.False(buttons[1].gameObject.activeSelf);
                // The share is checked by its log line, which names the event's image.
                var logs = Logs(() => buttons[0].onClick.Invoke());
                Assert.Contains(logs, l => l.StartsWith("[FB] Feed shared") && l.Contains("blockyolyampics/0.png"));
            }
        }

        [Fact]
        public void InviteLogsInFirstAndTheWelcomeSendsAnAppRequest()
        {
            using (new Online())
            using (var game = new Game().Start())
            {
                // Invite logs in first, the 2 s wait lets the welcome appear, and ShareWithUsers
                // sends the app request to app users.
                var logs = Logs(() => game.Do("click InviteOnFB", "wait 2", "click ShareWithUsers"));
                Assert.Contains(logs, l => l.StartsWith("[FB] App invite sent") && l.Contains("Invite.jpg"));
                Assert.Contains(logs, l => l.StartsWith("[FB] App request") && l.Contains("app_users"));
            }
        }

        [Fact]
        public void LoginAndShareUnlockTheirAchievements()
        {
            // The try/finally resets the Play Games state after the test, even on failure, so this
            // sign-in and these achievements reach no other test.
            try
            {
                using (new Online())
                using (var game = new Game().StartIn("Race"))
                {
                    // Signs in to Play Games so the achievements are recorded.
                    MultiplayerController.Instance.SignInAndStartMPGame();
                    UnityEngine.Object.FindObjectOfType<MainGameController>().ShareOnFb();
                    game.Do("wait 3");
                    // Each line is tab-separated with the achievement id first; ToDictionary
                    // throws if an id appears twice.
                    var rows = File.ReadAllLines(Path.Combine(game.Data, "gpgs_achievements.txt"))
                        .Select(l => l.Split('\t')).ToDictionary(r => r[0]);
                    Assert.Equal("1", rows["ACHIEVEMENT_ID_LOGIN"][1]);
                    Assert.Equal("1", rows["ACHIEVEMENT_ID_SHARE"][1]);
                    // The count achievement's value is read from the third column, the others'
                    // from the second.
                    Assert.Equal("1", rows["ACHIEVEMENT_ID_SHARE_COUNT"][2]);
                }
            }
            finally { PlayGamesPlatform.ResetStandIn(); }
        }
    }
}
