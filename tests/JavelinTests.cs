/*
 * Drives the javelin event with scripted taps and waits, then checks the hero, the director's
 * per-turn records and the rendered text of the canvases. Javelin writes the tutorial flag before
 * the scene starts. RunUp, Throw and TutorialThrow are fixed timelines that each assume a known
 * starting point: after the intro, after a reload, or at the tutorial's first message. Calling one
 * of them from another point shifts every wait that follows it. Assertions read
 * GameDirector.instance and the static daily board after each timeline ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Javelin: the event is locked in the lite edition, so each test begins behind the lock in scene "javlin".
    public class JavelinTests
    {
        /// <summary>
        /// Passing false leaves the flag unset so that the tutorial plays. The flag is written
        /// before StartIn so it is already in place when the scene begins.
        /// </summary>
        static Game Javelin(bool tutorialDone = true)
        {
            var game = new Game();
            if (tutorialDone) PlayerPrefs.SetInt("Javlin", 1);
            return game.StartIn("javlin");
        }

        /// <summary>
        /// The hero is looked up again on every read, because a reference kept from before a reload
        /// would point at the old scene's hero. FindObjectOfType returns null when no hero exists.
        /// </summary>
        static heroJavelinThrow Hero { get { return Object.FindObjectOfType<heroJavelinThrow>(); } }

        // A run-up of 30 taps a tenth of a second apart (it reaches the angle area), then the angle sweeps to about 36.
        static void RunUp(Game game)
        {
            // Thirty taps 0.1 s apart span 3 s of running. Each Do pairs a tap with its wait so
            // the pace stays fixed.
            for (int i = 0; i < 30; i++) game.Do("tap", "wait 0.1");
            // No tap is made here, so the hero keeps running while the angle sweeps, and the
            // caller's next tap becomes the release.
            game.Do("wait 1.2");
        }

        // From the intro (3 s) or the earlier throws (3 s): run up, release, the landing, the board and the reload (or the end).
        static void Throw(Game game)
        {
            // 3.5 s covers the 3 s intro or reload plus half a second of margin before the first
            // tap.
            game.Do("wait 3.5");
            RunUp(game);
            // This is the release tap, followed by 9 s for the flight, the landing, the turn board
            // and the next reload, or the end screen after the third throw.
            game.Do("tap", "wait 9");
        }

        // The tutorial from its opening message to the release, through its two pauses.
        static void TutorialThrow(Game game)
        {
            // With the flag unset, the tutorial's message canvas must be showing before anything
            // is clicked.
            Assert.Contains("canvas TutorialCanvas", game.Show());
            game.Do("click TutorialMassageEnd", "wait 1.5");
            for (int i = 0; i < 30; i++) game.Do("tap", "wait 0.1");
            game.Do("wait 2");
            // This is the first pause, reached after the first burst of taps.
            Assert.Contains("If you tap too fast", game.Show());
            // The tap closes the warning, and 2.5 s lets play resume before the second burst.
            game.Do("tap", "wait 2.5");
            for (int i = 0; i < 10; i++) game.Do("tap", "wait 0.1");
            game.Do("wait 3");
            Assert.Contains("Stop Tapping", game.Show());
            // Closes the second pause, lets the angle sweep for 3.3 s, then releases.
            game.Do("tap", "wait 3.3", "tap");
        }

        [Fact]
        public void ThreeThrowsShowEachDistanceThenRankTheBestAgainstTheRivals()
        {
            // The using block disposes the game even when an assertion throws.
            using (var game = Javelin())
            {
                game.Do("wait 3.5");
                RunUp(game);
                // Only 5 s pass after the release, which is enough for the landing and the turn
                // board but short of the reload, so the first distance can be read while it is
                // still on screen.
                game.Do("tap", "wait 5");
                // HeroTurnInfo holds one entry per throw, with the first throw at index 0.
                var first = GameDirector.instance.HeroTurnInfo[0];
                Assert.InRange(first.PlayerScore, 20, 60);
                // Scores are shown quoted, so the quotes make this an exact match rather than part
                // of a longer number.
                Assert.Contains("\"" + first.PlayerScore + "\"", game.Show());
                // Index 3 is the same event number that GetGameSkill uses for this event in the
                // practice test.
                Assert.Equal(first.PlayerScore.ToString(), LeaderBoard.DailyScore[3].playerScore);
                // Finishing the reload here lets both Throw calls begin at the 3.5 s wait they
                // expect.
                game.Do("wait 4");
                Throw(game);
                Throw(game);
                // Turn counts throws made, so 3 means the series is over.
                Assert.Equal(3, GameDirector.instance.Turn);
                // Single also proves that the end board is drawn exactly once.
                var board = game.Show().Split('\n').Single(l => l.Contains("canvas EndCanvas"));
                double best = GameDirector.instance.HeroTurnInfo.Max(t => t.PlayerScore);
                // The board rounds to one decimal, so a best of 47.26 is shown as "47.3".
                Assert.Contains("\"" + System.Math.Round(best, 1) + "\"", board);
                // Quotes come in pairs around each text, so halving the quote count before the
                // first ';' gives the number of texts there: eight.
                Assert.Equal(8, board.Split(';')[0].Count(c => c == '"') / 2);
                Assert.Contains("player_Score", board);
            }
        }

        [Fact]
        public void RunningOverTheLineWithoutReleasingIsAFoul()
        {
            using (var game = Javelin())
            {
                game.Do("wait 3.5");
                RunUp(game);
                // There is no release tap, and the 8 s of waiting carries the hero past the line.
                game.Do("wait 8");
                Assert.True(Hero.foul);
                Assert.Contains("NewGameUI/Counting/foul", game.Show());
                // A foul still uses up the turn.
                Assert.Equal(1, GameDirector.instance.Turn);
                // A foul records no flag, so the position stays 0.
                Assert.Equal(0f, GameDirector.instance.HeroTurnInfo[0].FlagPosition);
            }
        }

        [Fact]
        public void PracticeThrowsAgainstTheChallengeAndFailsBelowItAfterThree()
        {
            using (var game = Javelin())
            {
                // Practice is switched on before the restart so that the reloaded scene opens on
                // the challenge canvas.
                GameDirector.instance.PracticeCheck(true);
                game.Do("click pause", "click restart");
                game.Do("wait 1");
                Assert.Contains("canvas ChallengeCanvas: texts \"50\"", game.Show());
                game.Do("click PracticeChallengeoff", "wait 0.5");
                RunUp(game);
                // Practice has no intro, so the run-up follows the 0.5 s wait directly rather than
                // Throw's 3.5 s.
                game.Do("tap", "wait 9");
                // Turn 1 after a miss shows that practice goes on, and the two Throw calls then
                // make the remaining attempts.
                Assert.Equal(1, GameDirector.instance.Turn);
                Throw(game);
                Throw(game);
                // This checks the premise of the test: the failure message is expected only when
                // all three scores are under 50.
                Assert.All(GameDirector.instance.HeroTurnInfo, t => Assert.True(t.PlayerScore < 50));
                Assert.Contains("\"Failed to increase Stamina!\"", game.Show());
            }
        }

        [Fact]
        public void PracticeThrowPastTheChallengeRaisesTheSkillAndStartsTheCooldown()
        {
            using (var game = Javelin())
            {
                var d = GameDirector.instance;
                // The skill is read before practice so that the gain can be checked exactly.
                float skill = d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 3).skillValue;
                d.PracticeCheck(true);
                game.Do("click pause", "click restart", "wait 1", "click PracticeChallengeoff", "wait 0.5");
                // Taps 0.15 s apart reach full speed at the angle area without the red zone draining it first.
                for (int i = 0; i < 24; i++) game.Do("tap", "wait 0.15");
                // The angle sweeps for 1.1 s before the release, then 10 s allow for the flight
                // and the practice result.
                game.Do("wait 1.1", "tap", "wait 10");
                var shown = game.Show();
                Assert.Contains("\"Stamina Increased!\"", shown);
                // The cooldown shows 07:59:5x seconds after it starts. Matching only up to the
                // tens digit of the seconds allows for the few seconds that have passed.
                Assert.Contains("\"07:59:5", shown);
                // A win adds 0.3. The comparison uses three decimals to absorb float error.
                Assert.Equal(skill + 0.3f, d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 3).skillValue, 3);
                // A successful practice leaves Turn at 0.
                Assert.Equal(0, d.Turn);
            }
        }

        [Fact]
        public void TutorialPausesTwiceThenACleanThrowCompletesIt()
        {
            using (var game = Javelin(false))
            {
                TutorialThrow(game);
                // 10 s covers the landing and the move out of the tutorial.
                game.Do("wait 10");
                // Completion writes the same flag that Javelin(true) sets ahead of time.
                Assert.Equal(1, PlayerPrefs.GetInt("Javlin"));
                Assert.Contains("canvas TeamSelectedCanvas", game.Show());
            }
        }

        [Fact]
        public void ContinueOnTheTutorialBannerRestartsWhilePaused()
        {
            using (var game = Javelin(false))
            {
                TutorialThrow(game);
                // The test waits up to 8 s for the completion banner, since its timing follows the
                // landing rather than a fixed delay.
                game.Until(() => Object.FindObjectOfType<JTController>().TutorialCompleteCanvas.enabled, 8);
                // Pausing first shows that ContinueTutorial still acts while time is stopped.
                game.Do("click pause", "click ContinueTutorial", "wait 1");
                Assert.Contains("canvas TeamSelectedCanvas", game.Show());
            }
        }

        [Fact]
        public void PauseFreezesTheRunUpUntilClosed()
        {
            using (var game = Javelin())
            {
                // Two taps get the hero moving before the pause, so there is motion that the pause
                // has to stop.
                game.Do("wait 3.5", "tap", "wait 0.1", "tap", "click pause");
                float x = Hero.transform.position.x;
                game.Do("wait 2");
                // The x position must be identical after 2 s of paused time.
                Assert.Equal(x, Hero.transform.position.x);
                Assert.Contains("canvas PauseCanvas", game.Show());
                game.Do("click pauseClose", "wait 1");
                // Closing the pause restores normal time.
                Assert.Equal(1f, Time.timeScale);
                Assert.DoesNotContain("canvas PauseCanvas", game.Show());
            }
        }
    }
}
