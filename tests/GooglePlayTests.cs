// Google Play sign-in, connectivity, leaderboards, daily best and achievements, through the host.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GooglePlayTests
    {
        /// <summary>
        /// Adds another player's score as one tab-separated line: board, player id, name, value and
        /// today's date as yyyy-MM-dd, for example YOUR_RACE_LEADERBOARD_ID, p2, Slow, 20 and the
        /// date.
        /// </summary>
        static void OtherPlayer(Game game, string board, string id, string name, long value)
        {
            // Appending keeps rows from earlier calls; callers create the data folder first,
            // before Start has run.
            File.AppendAllText(Path.Combine(game.Data, "gpgs_scores.txt"),
                string.Join("\t", board, id, name, value, DateTime.Now.ToString("yyyy-MM-dd")) + "\n");
        }

        static string[] Rows()
        {
            // Reads the rows under the board's transform in child order and joins position, name
            // and score with spaces; in the expected rows a ten-letter name appears as its first
            // eight letters plus "...".
            return UnityEngine.Object.FindObjectOfType<gameControllerNew>().LeaderBoardScoreTransform.Cast<Transform>().Select(r => r.GetComponent<LeaderBoardButtonScript>())
                .Select(r => r.PosstionOfPlayer.text + " " + r.Name.text + " " + r.Score.text).ToArray();
        }

        [Fact]
        public void SignsInSilentlyOnlineAndOutOffline()
        {
            using (var game = new Game())
            {
                // Without Online the start is offline and shows the connection popup.
                game.Start();
                Assert.Contains("popup: internet is not available", game.Output.ToString());
                game.Do("click errorMsgPopUpClose");
                // Reloads the menu; the popup must not come a second time.
                Application.LoadLevel("menu");
                game.Do("wait 1");
                // Counts only lines starting with the popup text; exactly one means the reload
                // added none.
                Assert.Single(game.Output.ToString().Split('\n').Where(l => l.StartsWith("popup: internet")));
                Assert.False(MultiplayerController.Instance.IsAuthenticated());

                using (new Online())
                {
                    // Restart returns the game, so Start and Do chain; a click sign-in marks the
                    // player authenticated and shows the sign-out button.
                    game.Restart().Start().Do("click googleSignIn");
                    Assert.True(MultiplayerController.Instance.IsAuthenticated());
                    Assert.Contains("googleSignOut", game.Show());

                    // After a restart the earlier sign-in is back without a click.
                    game.Restart().Start();
                    Assert.True(MultiplayerController.Instance.IsAuthenticated());
                    game.Do("click googleSignOut");
                    Assert.False(MultiplayerController.Instance.IsAuthenticated());
                    // Once signed out, a restart does not sign in again.
                    game.Restart().Start();
                    Assert.False(MultiplayerController.Instance.IsAuthenticated());
                }
            }
        }

        [Fact]
        public void WorldBoardRanksScoresWithTheOwnRowAlsoInTheNextRun()
        {
            using (var online = new Online())
            using (var game = new Game())
            {
                Directory.CreateDirectory(game.Data);
                OtherPlayer(game, "YOUR_RACE_LEADERBOARD_ID", "p1", "Usain Bolt", 10);
                OtherPlayer(game, "YOUR_RACE_LEADERBOARD_ID", "p2", "Slow", 20);
                game.Start().Do("click googleSignIn");
                // The own score, 12, falls between the other two.
                Social.ReportScore(12, "YOUR_RACE_LEADERBOARD_ID", ok => { });
                game.Do("click scoreCard", "wait 3");
                // Rows rank ascending, 10, 12, 20, with the own row shown as Player.
                Assert.Equal(new[] { "1 Usain Bo... 10", "2 Player 12", "3 Slow 20" }, Rows());
                // row_user marks the own row in the Show dump.
                Assert.Contains("row_user", game.Show());

                // Back from an event's scoreboard button.
                PlayerPrefs.SetInt("gameScoreCard", 1);
                // With gameScoreCard set, loading the menu brings the board up without a click,
                // with the same rows after 3 s.
                Application.LoadLevel("menu");
                game.Do("wait 3");
                Assert.Equal(new[] { "1 Usain Bo... 10", "2 Player 12", "3 Slow 20" }, Rows());

                // A new run before the restart; the same three rows, own row included, must show
                // again.
                Online.NewRun();
                game.Restart().Start().Do("click scoreCard", "wait 3");
                Assert.Equal(new[] { "1 Usain Bo... 10", "2 Player 12", "3 Slow 20" }, Rows());
            }
        }

        [Fact]
        public void AFailedBoardLoadKeepsTheCachedRows()
        {
            using (new Online())
            using (var game = new Game())
            {
                Directory.CreateDirectory(game.Data);
                OtherPlayer(game, "YOUR_RACE_LEADERBOARD_ID", "p1", "Usain Bolt", 10);
                game.Start().Do("click googleSignIn", "click scoreCard", "wait 3");
                // The service fails the next load (here the session has ended).
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                // Reloads board 0; the failed load must keep the rows already cached in
                // LeaderBoard.Race.
                GameDirector.instance.leaderBoard.SetScoreBoardWorld(0);
                game.Do("wait 1");
                // The order is as cached from the first load, and Response stays true.
                Assert.Equal(new[] { "Usain Bolt", "Player" }, LeaderBoard.Race.Select(r => r.playerName));
                Assert.True(LeaderBoard.Response);
            }
        }

        [Fact]
        public void OlderBoardScreenStepsThroughBoardsWithTheirOwnTitleAndRows()
        {
            using (new Online())
            using (var game = new Game())
            {
                Directory.CreateDirectory(game.Data);
                OtherPlayer(game, "YOUR_LEADERBOARD_ID_1", "p1", "Usain Bolt", 10);
                OtherPlayer(game, "YOUR_LEADERBOARD_ID_1", "p2", "Slow", 20);
                OtherPlayer(game, "YOUR_LEADERBOARD_ID_2", "p3", "Hurdler", 30);
                game.Start().Do("click googleSignIn");
                // GoogleScores is in no scene: its screen is built here, five rows and the two arrows.
                var board = Build.Add<GoogleScores>("GoogleScores");
                // Placeholders.Fill runs on the new board object first; the rows, texts and arrows
                // are assigned after it.
                Placeholders.Fill(new[] { board.gameObject });
                // Five rows, each starting inactive with a Name then a Score text; rows() reads
                // only the active ones, taking the first text, Name.
                board.textBars = Enumerable.Range(0, 5).Select(i => Build.Inactive(Build.UI("Row" + i, board.transform))).ToArray();
                board.Name = board.textBars.Select(r => Build.Text(r.transform, "Name")).ToArray();
                board.Scores = board.textBars.Select(r => Build.Text(r.transform, "Score")).ToArray();
                // NextPre[0] is Previous and NextPre[1] is Next.
                board.NextPre = new[] { Build.Obj("Previous", board.transform), Build.Obj("Next", board.transform) };
                Func<string[]> rows = () => board.textBars.Where(r => r.activeSelf).Select(r => r.GetComponentInChildren<Text>().text).ToArray();

                // Shows the first board, titled with its board id.
                board.printScores();
                game.Do("wait 1");
                Assert.Equal("YOUR_LEADERBOARD_ID_1", board.gameTitle.text);
                board.nextGame();
                game.Do("wait 1");
                Assert.Equal("YOUR_LEADERBOARD_ID_2", board.gameTitle.text);
                // The second board has only its one row.
                Assert.Equal(new[] { "Hurdler" }, rows());
                board.PreGame();
                game.Do("wait 1");
                // Back on the first board the rows come in descending value, 20 before 10, unlike
                // the ascending world board.
                Assert.Equal(new[] { "Slow", "Usain Bolt" }, rows());
                // PreGame on the first board followed by nextGame must leave the Previous arrow
                // shown.
                board.PreGame();
                board.nextGame();
                Assert.True(board.NextPre[0].activeSelf);
            }
        }

        [Fact]
        public void BoardShownAfterARaceHasTheNewBestTime()
        {
            using (new Online())
            using (var game = new Game().Start())
            {
                game.Do("click googleSignIn");
                // The own score before the race is 99.
                Social.ReportScore(99, "YOUR_RACE_LEADERBOARD_ID", ok => { });
                game.Do("click scoreCard", "wait 3");
                Assert.Equal(new[] { "1 Player 99" }, Rows());
                PlayerPrefs.SetInt("Race", 1);
                // Marks the race tutorial done, then picks and plays the event through RaceTests'
                // helpers.
                RaceTests.Menu(game.Do("click MenuMethod")).Do("click MultiSelect0", "wait 1", "click PlayButton", "wait 1", "click Game0", "click playSelectedGames", "wait 9");
                // 18 taps run the race; the end screen's ScoreBoard button opens the board.
                game.Do(RaceTests.Taps(18)).Do("wait 8", "click ScoreBoard", "wait 3");
                // The single own row now holds the race's time, read from PlayerPrefs under
                // 01Scores and cast to long.
                Assert.Equal(new[] { "1 Player " + (long)PlayerPrefs.GetFloat("01Scores") }, Rows());
            }
        }

        [Fact]
        public void DailyBestShowsInTheEventAndComesBackFromTheFile()
        {
            using (var game = new Game())
            {
                using (new Online())
                {
                    Directory.CreateDirectory(game.Data);
                    // Another player's 11 is the day's best before the race.
                    OtherPlayer(game, "YOUR_RACE_LEADERBOARD_ID", "p1", "Usain Bolt", 11);
                    game.Start().Do("click googleSignIn", "wait 1");
                    PlayerPrefs.SetInt("Race", 1);
                    game.Do("click PlayGame", "click MultiSelect0", "click PlayButton", "click Game0", "click playSelectedGames", "wait 1");
                    // The event shows the name cut to eight letters and the time followed by Sec
                    // in a color tag.
                    Assert.Contains("\"Usain Bo...\", \"11 <color=#62B1FF>Sec</color>\"", game.Show());

                    // A better time, as the race's end screen records it.
                    UnityEngine.Object.FindObjectOfType<MainGameController>().ChangeDailyScore(9.5f, "Sec", "Me");
                    GameDirector.instance.SaveGameDailyScore();
                }

                // Offline next run: the record comes from scoreboard.json.
                Online.NewRun();
                game.Restart().Start();
                // Index 0 is the race's daily slot.
                Assert.Equal("9.5", LeaderBoard.DailyScore[0].playerScore);
                Online.NewRun();
            }
        }

        [Fact]
        public void AchievementsAskForTheSignInFirst()
        {
            using (var online = new Online())
            using (var game = new Game())
            {
                game.Start().Do("click showAchievment");
                // Online but never signed in, so the achievements click gives the sign-in popup.
                Assert.Contains("popup: Login To Gmail.", game.Output.ToString());
            }
        }
    }
}
