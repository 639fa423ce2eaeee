using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Weight lifting (event 5), locked in the lite edition: every test begins behind the lock, in scene "lifting".
    public class LiftingTests
    {
        static HeroWeightLifting Hero { get { return UnityEngine.Object.FindObjectOfType<HeroWeightLifting>(); } }
        static liftMenager Manager { get { return UnityEngine.Object.FindObjectOfType<liftMenager>(); } }

        /// <summary>The scene with the tutorial already played (PlayerPrefs[game name] = 1), as on a second visit.</summary>
        static Game Started()
        {
            var game = new Game();
            PlayerPrefs.SetInt("Weight Lifting", 1);
            return game.StartIn("lifting");
        }

        /// <summary>Taps both halves of the screen, pairs times, a pair every gap seconds.</summary>
        static void Taps(Game game, int pairs, float gap)
        {
            for (int i = 0; i < pairs; i++) game.Do("tap right", "tap left", "wait " + gap);
        }

        /// <summary>From the weight screen: adds steps of 2.5 kg (holding +), presses Play, waits for the bars to start with a first tap.</summary>
        static void Begin(Game game, int steps)
        {
            game.Until(() => Manager.WieghtCanvas.enabled, 30f);
            if (steps > 0) game.Do("press AddWeight", "wait " + (0.3f * (steps - 1) + 0.1f), "release AddWeight");
            game.Do("click Play");
            game.Until(() => Hero.GameStart, 30f);
            game.Do("tap");
            game.Until(() => Hero.HeroLiftingBarBool, 2f);
        }

        /// <summary>Fills both bars until they lock, swipes up once the prompt shows, and keeps tapping through the judges' lights.</summary>
        static void Lift(Game game, int steps)
        {
            Begin(game, steps);
            while (!(Hero.LeftcanPull && Hero.RightcanPull)) Taps(game, 1, 0.1f);
            game.Until(() => Hero.SwipeUpObj.activeSelf, 3f);
            game.Do("swipe up");
            while (!Hero.win && !Hero.losing) Taps(game, 1, 0.2f);
            Assert.True(Hero.win, game.Output.ToString());
        }

        [Fact]
        public void ThreeLiftsScoreTheirWeightsThenTheBoardRanksTheBestAndPostsIt()
        {
            using (var game = Started())
            {
                PlayGamesPlatform.Instance.Authenticate(ok => { });
                var d = GameDirector.instance;
                int[] steps = { 2, 1, 2 }; // 125, then 127.5 and 132.5 kg: each turn starts at the last good lift
                for (int turn = 0; turn < 3; turn++)
                {
                    Lift(game, steps[turn]);
                    game.Until(() => d.Turn == turn + 1, 5f);
                    Assert.Equal(Manager.totalWeight, d.HeroTurnInfo[turn].PlayerScore);
                }
                Assert.Equal(new double[] { 125, 127.5, 132.5 }, d.HeroTurnInfo.Take(3).Select(s => s.PlayerScore));
                game.Until(() => Manager.EndCanvas.enabled, 8f);
                var end = game.Show().Split('\n').First(l => l.Contains("canvas EndCanvas"));
                Assert.Contains("\"132.5\"", end);
                var scores = Manager.Scores.Select(s => double.Parse(s.text)).ToArray();
                Assert.Equal(scores.OrderByDescending(x => x), scores);
                Assert.Equal("132.5", LeaderBoard.DailyScore[5].playerScore);
                var posted = File.ReadAllLines(Path.Combine(game.Data, "gpgs_scores.txt")).Select(l => l.Split('\t'));
                Assert.Contains(posted, r => r[0] == d.leaderBoard.LeaderBoardId(5) && r[3] == "132");
            }
        }

        [Fact]
        public void AFailedLiftEndsTheTurnThroughTheClipsWhetherTappingStopsOrTheBarsLockEmpty()
        {
            using (var game = Started())
            {
                var d = GameDirector.instance;
                // Tapping stops while the bar is held: the user bars fall under 0.3, the rod drops, "Losing" calls CompleteTurn.
                Begin(game, 0);
                while (!(Hero.LeftcanPull && Hero.RightcanPull)) Taps(game, 1, 0.1f);
                game.Until(() => Hero.SwipeUpObj.activeSelf, 3f);
                game.Do("swipe up");
                game.Until(() => d.Turn == 1, 10f);
                Assert.Equal(0, d.HeroTurnInfo[0].PlayerScore);
                Assert.Equal("Counting/Failed", Manager.gameImage.GetComponent<Image>().overrideSprite.name);
                game.Until(() => Manager.ScoreBoard.activeSelf && Hero.rod.GetComponent<Rigidbody>().isKinematic, 6f); // the next turn's scene

                // No taps after the first: the weight's own fill locks both bars, the swipe is NotAbleToLift, EndTurn ends it.
                Begin(game, 0);
                game.Until(() => Hero.SwipeUpObj.activeSelf, 40f);
                Assert.Equal(0f, Hero.LeftSteminaBar[0].fillAmount);
                game.Do("swipe up");
                game.Until(() => d.Turn == 2, 6f);
                Assert.Equal(0, d.HeroTurnInfo[1].PlayerScore);
                Assert.Equal("0", Manager.HeroTurnScors[1].text);
            }
        }

        [Fact]
        public void PracticeLiftAtTheChallengeWeightRaisesTheSkillAndStartsTheCooldown()
        {
            using (var game = Started())
            {
                var d = GameDirector.instance;
                // Practice as the profile's practice button starts it: the flag, then the event's scene.
                d.PracticeCheck(true);
                UnityEngine.SceneManagement.SceneManager.LoadScene("lifting");
                game.Do("wait 0.5");
                Assert.Contains("canvas ChallengeCanvas: texts \"130\"", game.Show());
                float skill = d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 5).skillValue;
                game.Do("click PracticeChallengeoff");
                game.Until(() => Hero.GameStart, 30f);
                Assert.Equal(130f, Manager.totalWeight);
                game.Do("tap");
                game.Until(() => Hero.HeroLiftingBarBool, 2f);
                while (!(Hero.LeftcanPull && Hero.RightcanPull)) Taps(game, 1, 0.1f);
                game.Until(() => Hero.SwipeUpObj.activeSelf, 3f);
                game.Do("swipe up");
                while (!Hero.win && !Hero.losing) Taps(game, 1, 0.2f);
                game.Until(() => Manager.gameImage.activeSelf && Manager.gameImage.GetComponent<Image>().overrideSprite.name == "NewGameUI/Counting/Levelup", 5f);
                game.Until(() => Manager.Practice.enabled, 8f);
                Assert.Contains("\"Stamina Increased!\"", game.Show());
                Assert.False(Manager.gameImage.activeSelf); // the level-up image is gone with the practice board
                Assert.Equal(skill + 0.3f, d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 5).skillValue, 3);
                Assert.NotEqual("", PlayerPrefs.GetString("LastPlayedTime_5", ""));
            }
        }

        /// <summary>The tutorial from its opening message through the lift to the closing tap of its last prompt (keep balancing).
        /// Lopsided: the left half is tapped twice as often, so its bar locks first and lower, the lift is uneven and the balance is lost
        /// while that prompt closes (tapped 0.3 s after it shows).</summary>
        static void TutorialLift(Game game, bool lopsided = false)
        {
            game.Do("wait 0.5", "click TutorialMassageEnd");
            game.Until(() => Manager.WieghtCanvas.enabled, 1f);
            game.Do("click Play");
            game.Until(() => Hero.TutorialTapToContinue.gameObject.activeSelf, 10f);
            game.Do("tap", "wait 1.5", "tap");
            game.Until(() => Hero.HeroLiftingBarBool, 2f);
            while (!(Hero.LeftcanPull && Hero.RightcanPull)) { if (lopsided) game.Do("tap left", "wait 0.1"); Taps(game, 1, 0.1f); }
            game.Until(() => Hero.TutorialTapToContinue.gameObject.activeSelf, 5f);
            Assert.Contains("Swipe up after the bars get locked.", game.Show());
            game.Do("tap");
            game.Until(() => Hero.SwipeUpObj.activeSelf, 2f);
            game.Do("swipe up");
            game.Until(() => Hero.TutorialTapToContinue.gameObject.activeSelf, 5f);
            if (lopsided) game.Do("wait 0.3");
            game.Do("tap");
        }

        [Fact]
        public void TutorialGuidesALiftThenMarksItDoneAndReloadsTheEvent()
        {
            using (var game = new Game().StartIn("lifting"))
            {
                TutorialLift(game);
                while (!Hero.win && !Hero.losing) Taps(game, 1, 0.2f);
                Assert.True(Hero.win);
                game.Until(() => Manager.PlayerSelectedCanvas.enabled, 10f); // reloaded, no longer the tutorial
                Assert.Equal(1, PlayerPrefs.GetInt("Weight Lifting"));
                Assert.Equal(0, GameDirector.instance.Turn);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TutorialLiftTippedOffBalanceIsAFailureNotAWin(bool lopsided)
        {
            using (var game = new Game().StartIn("lifting"))
            {
                TutorialLift(game, lopsided);
                game.Until(() => !Hero.gamePause, 3f);
                // Only the right half is tapped: the bar tips until the balance is lost, before the judges' third light.
                while (!Hero.win && !Hero.losing) game.Do("tap right", "wait 0.1");
                for (int i = 0; i < 100; i++) { game.Do("wait 0.1"); Assert.False(Hero.win); } // no judge's win after the drop
                Assert.Equal(0, PlayerPrefs.GetInt("Weight Lifting"));
            }
        }

        [Fact]
        public void PauseFreezesTheLiftUntilClosed()
        {
            using (var game = Started())
            {
                Begin(game, 0);
                Taps(game, 3, 0.1f);
                game.Do("click pause");
                Assert.Equal(0f, Time.timeScale);
                float auto = Hero.LeftSteminaBar[1].fillAmount;
                game.Do("wait 1");
                Assert.Equal(auto, Hero.LeftSteminaBar[1].fillAmount);
                Assert.Contains("canvas PauseCanvas", game.Show());
                game.Do("click pauseClose", "wait 1");
                Assert.Equal(1f, Time.timeScale);
                Assert.True(Hero.LeftSteminaBar[1].fillAmount > auto);
                Assert.DoesNotContain("canvas PauseCanvas", game.Show());
            }
        }
    }
}
