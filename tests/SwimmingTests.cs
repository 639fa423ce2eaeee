/*
 * Drives the swimming scene with taps for the dive and right and left downward swipes for strokes,
 * then checks the end screen, saved scores, AI records and skill changes. Race loads the scene
 * with its tutorial flag set, and Swim strokes until SwimmingHero reports EndRace. Timing matters
 * throughout: the dive tap after 8.5 seconds lands after the start signal, while an earlier one
 * counts as a false start. SwimmingId indexes the daily scores, the AI records and the skill
 * store.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SwimmingTests
    {
        const int SwimmingId = 4;

        /// <summary>The event behind the lite lock, with its tutorial already done.</summary>
        static Game Race()
        {
            var game = new Game();
            PlayerPrefs.SetInt("swimming", 1);
            return game.StartIn("swimming");
        }

        /// <summary>Strokes right and left every 0.1 s, or as given (the paddle zone takes the same touches), until the hero finishes.</summary>
        static SwimmingHero Swim(Game game, string wait = "wait 0.1")
        {
            var hero = Object.FindObjectOfType<SwimmingHero>();
            // With the default wait each round takes 0.2 s, so 400 rounds allow about 80 seconds
            // before the assertion fails and prints the harness output.
            for (int i = 0; i < 400 && !hero.EndRace; i++) game.Do("swipe down right", wait, "swipe down left", wait);
            Assert.True(hero.EndRace, game.Output.ToString());
            return hero;
        }

        [Fact]
        public void RaceEndsWithPlacesTimesAndSavedResults()
        {
            using (var game = Race())
            {
                // Signing in lets the time reach gpgs_scores.txt.
                GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(ok => { }, false);
                game.Do("wait 8.5", "tap");
                Swim(game);
                game.Do("wait 8");
                var end = game.Show().Split('\n').Single(l => l.Contains("canvas RaceEnd"));
                // All four runner names must appear quoted on the end canvas line.
                Assert.Equal(4, new[] { "tipu", "gulabo", "pappu", "Martín..." }.Count(n => end.Contains("\"" + n + "\"")));
                Assert.Matches("\"\\d+\\.\\d+\"", end);

                var daily = LeaderBoard.DailyScore[SwimmingId];
                Assert.True(float.Parse(daily.playerScore) > 10f);
                Assert.Contains(daily.playerScore, File.ReadAllText(Path.Combine(game.Data, "scoreboard.json")));
                // The leaderboard value is the daily time with its fraction cut off.
                Assert.Contains(((long)float.Parse(daily.playerScore)).ToString(), File.ReadAllText(Path.Combine(game.Data, "gpgs_scores.txt")));
                // One record per race, from the first finisher: the hero first is an AI loss, an AI first an AI win.
                bool heroFirst = Object.FindObjectOfType<swimMenager>().Names[0].text == "Martín...";
                var records = GameDirector.instance.AIRecords;
                // Exactly one of the two counters rises, depending on who finished first.
                Assert.Equal(heroFirst ? 0 : 1, records.AIWinValue(SwimmingId));
                Assert.Equal(heroFirst ? 1 : 0, records.AILostValue(SwimmingId));
            }
        }

        [Fact]
        public void DiveFliesHalfASecond()
        {
            using (var game = Race())
            {
                game.Do("wait 8.5", "tap", "wait 0.5");
                // the water's surface holds the swimmer at y 0.3
                Assert.True(Object.FindObjectOfType<SwimmingHero>().transform.position.y > 1f);
            }
        }

        [Fact]
        public void DiveBeforeTheWhistleIsAFalseStart()
        {
            using (var game = Race())
            {
                // At 3.5 seconds the dive comes well before the start signal.
                game.Do("wait 3.5", "tap", "wait 3");
                Assert.Contains("canvas FoulPopUp: texts \"False start!\"", game.Show());
                Assert.False(GameObject.Find("SwimManager").GetComponent<timerTwo>().startTime);
                // strokes behind the foul screen do not race on
                for (int i = 0; i < 300; i++) game.Do("swipe down right", "wait 0.1", "swipe down left", "wait 0.1");
                Assert.False(Object.FindObjectOfType<SwimmingHero>().EndRace);
                Assert.False(File.Exists(Path.Combine(game.Data, "scoreboard.json")));
            }
        }

        [Fact]
        public void PracticeWinRaisesTheSkill()
        {
            using (var game = Race())
            {
                var director = GameDirector.instance;
                float skill = director.GameStateManager.GetGameSkill(director.SelectedTeam.id, SwimmingId).skillValue;
                // Practice is switched on here and takes effect when restart reloads the scene.
                director.PracticeCheck(true);
                game.Do("click pause", "click restart", "wait 1");
                Assert.Contains("canvas Challenge: texts \"35\"", game.Show());
                game.Do("click PracticeChallengeoff", "wait 5.5", "tap");
                Swim(game);
                game.Do("wait 3");
                Assert.Contains("Stamina Increased!", game.Show());
                // One successful practice adds exactly 0.3, compared to three decimal places.
                Assert.Equal(skill + 0.3f, director.GameStateManager.GetGameSkill(director.SelectedTeam.id, SwimmingId).skillValue, 3);
            }
        }

        [Fact]
        public void FailedPracticeLeavesNoStartImage()
        {
            using (var game = Race())
            {
                GameDirector.instance.PracticeCheck(true);
                game.Do("click pause", "click restart", "wait 1", "click PracticeChallengeoff", "wait 5.5", "tap");
                // Waits of 0.22 s slow the strokes enough to miss the challenge while still
                // finishing.
                Swim(game, "wait 0.22");
                game.Do("wait 3");
                var end = game.Show();
                Assert.Contains("Failed to increase Stamina!", end);
                // No start image may stay on screen after the failed result.
                Assert.DoesNotContain("Counting/Go", end);
            }
        }

        [Fact]
        public void TutorialCompletesAndStartsTheRace()
        {
            // Without the swimming flag the tutorial runs first.
            using (var game = new Game().StartIn("swimming"))
            {
                game.Do("click TutorialMassageEnd", "wait 3.5", "tap", "wait 6.5", "tap", "wait 4.5", "tap", "wait 1.2");
                Swim(game);
                game.Do("wait 8");
                Assert.Equal(1, PlayerPrefs.GetInt("swimming"));
                // After the tutorial the flag becomes 1 and the scene loads a second time as a
                // real race.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: swimming")));
                Assert.Contains("canvas SelectedTeams", game.Show());
            }
        }

        [Fact]
        public void DiveBarSweepsAgainAfterTheTutorialMessage()
        {
            using (var game = new Game().StartIn("swimming"))
            {
                game.Do("click TutorialMassageEnd", "wait 3.5", "tap", "wait 1.5");
                var bar = Object.FindObjectOfType<SwimmingHero>().Box.GetComponent<Scrollbar>();
                float before = bar.value;
                game.Do("wait 0.1");
                // The bar's value must change within 0.1 s, so the sweep resumed after the message
                // closed.
                Assert.NotEqual(before, bar.value);
            }
        }

        [Fact]
        public void PauseInTheCountdownKeepsTheWhistle()
        {
            using (var game = Race())
            {
                // The tap comes 9 seconds into unpaused time, after the 8.5-second signal, so it
                // only avoids a foul if the pause held the countdown instead of restarting it.
                game.Do("wait 4", "click pause", "wait 2", "click pauseClose", "wait 5", "tap", "wait 3");
                Assert.DoesNotContain("FoulPopUp", game.Show());
                Swim(game);
            }
        }
    }
}
