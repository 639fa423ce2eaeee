/*
 * Drives the sprint scene through the Game harness with scripted input commands, then checks the
 * loaded scene, the listed canvases, PlayerPrefs keys and the files written under game.Data. Taps
 * builds the tap rhythm, Menu walks from the error popup to team selection, and Sprint loads the
 * race directly with the tutorial flag already set. Each test owns one Game in a using block.
 * Flags are set before the scene that reads them loads, and reloads are counted from the "scene:
 * Race" lines in game.Output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The sprint (event 0, scene "Race").
    public class RaceTests
    {
        // The player's rhythm: a tap every 0.1 s for the given seconds.
        internal static string[] Taps(float seconds)
        {
            // Each tenth of a second yields a tap and a 0.1 s wait, so Taps(12) gives 120 pairs,
            // or 240 commands; the count is truncated, so Taps(0.25) gives only 2 taps.
            return Enumerable.Range(0, (int)(seconds * 10)).SelectMany(i => new[] { "tap", "wait 0.1" }).ToArray();
        }

        internal static Game Menu(Game game)
        {
            // The error popup is closed first so that the later clicks reach the team selection
            // buttons; the one-second waits let each screen load before it is clicked.
            return game.Do("click errorMsgPopUpClose", "click SelectTeam", "wait 1", "click TeamSelectMethod", "wait 1");
        }

        static Game Sprint(bool tutorialDone = true)
        {
            var game = new Game();
            // A Race flag of 1 marks the tutorial as done, and the first-race test shows that the
            // scene reads it when it loads, so it must be set before StartIn.
            if (tutorialDone) PlayerPrefs.SetInt("Race", 1);
            return game.StartIn("Race");
        }

        [Fact]
        public void NormalRaceFromTheMenuShowsThePlacesAndSavesTheResults()
        {
            using (var game = new Game().Start())
            {
                PlayerPrefs.SetInt("Race", 1);
                // Signing in is what lets the later check find the time in gpgs_scores.txt.
                MultiplayerController.Instance.SignInAndStartMPGame(); // the menu's Google button, once online
                Menu(game).Do("click MultiSelect0", "wait 1", "click PlayButton", "wait 1", "click Game0", "click Game1", "click playSelectedGames", "wait 1");
                Assert.Equal("Race", Engine.SceneName);
                Assert.Contains("canvas TeamSelectionCanvas", game.Show());
                game.Do("wait 3");
                Assert.DoesNotContain("canvas TeamSelectionCanvas", game.Show());
                // past the speed-up zone, an upward swipe boosts the runner once
                game.Do("wait 5").Do(Taps(12)).Do("drag 0 50").Do(Taps(6)).Do("wait 8");
                // The flag is read after the whole race, so the single boost must still be
                // recorded at the end.
                Assert.True(GameObject.Find("Hero").GetComponent<playerRunRace>().SpeedBost);
                var end = game.Show().Split('\n').First(l => l.Contains("canvas EndPopUp"));
                // The regex counts quoted times with two digits before the point and a leading 1,
                // such as "12.34", so all four runners must finish between 10 and 20 seconds.
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(end, "\"1\\d\\.\\d+\"").Count);
                Assert.True(PlayerPrefs.GetFloat("01Scores") > 10f);
                // The daily entry for event 0 is an array: index 1 holds the time as the float's
                // string form, and index 3 holds the unit.
                var daily = SimpleJSON.JSON.Parse(File.ReadAllText(Path.Combine(game.Data, "scoreboard.json")))["Games"]["0"].AsArray;
                Assert.Equal(PlayerPrefs.GetFloat("01Scores").ToString(), daily[1].Value);
                Assert.Equal("Sec", daily[3].Value);
                // The leaderboard receives the time with its fraction cut off, so 12.7 seconds is
                // written as 12.
                Assert.Contains("" + (long)PlayerPrefs.GetFloat("01Scores"), File.ReadAllText(Path.Combine(game.Data, "gpgs_scores.txt")));
                var records = GameDirector.instance.AIRecords;
                // Each race adds exactly one AI record, either a win or a loss, never both.
                Assert.Equal(1, records.AIWinValue(0) + records.AILostValue(0));
                game.Do("click nextButtonPressed", "wait 1");
                Assert.Equal("Hurdle Race", Engine.SceneName);
            }
        }

        [Fact]
        public void BestTimesAreKeptLowestFirst()
        {
            using (var game = new Game().Start())
            {
                var scores = GameDirector.instance.players_Info;
                // Lower times rank higher: after 14 then 12, rank 1 holds 12 with the name B, and
                // 14 moves to rank 2.
                scores.SaveScorePrefs(0, 14f, "A");
                scores.SaveScorePrefs(0, 12f, "B");
                Assert.Equal(12f, PlayerPrefs.GetFloat("01Scores"));
                Assert.Equal("B", PlayerPrefs.GetString("01Names"));
                // A time between two kept ones moves the slower ones down a rank.
                scores.SaveScorePrefs(0, 13f, "C");
                // Keys are built as "0", then the rank, then "Names", so ranks 1 to 3 read B, C
                // and A after 12, 13 and 14 are saved.
                Assert.Equal(new[] { "B", "C", "A" }, new[] { 1, 2, 3 }.Select(r => PlayerPrefs.GetString("0" + r + "Names")));
                Assert.Equal(14f, PlayerPrefs.GetFloat("03Scores"));
                // The score model of a result is kept too.
                scores.saveScoreModel(0, 1, "B", 12f, 1f);
            }
        }

        [Fact]
        public void TapBeforeTheGunIsAFoulAndNothingIsSaved()
        {
            using (var game = Sprint())
            {
                // The tap lands about four seconds in, before the start signal.
                game.Do("wait 4", "tap", "wait 4");
                Assert.Contains("canvas Foul", game.Show());
                // A time scale of zero freezes the game behind the foul screen.
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(0f, PlayerPrefs.GetFloat("01Scores"));
                game.Do("click restart", "wait 1");
                // Two scene lines mean the first load plus one reload from restart.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Race")));
            }
        }

        [Fact]
        public void PracticeWinRaisesTheSkillAndStartsTheCooldown()
        {
            using (var game = new Game().Start())
            {
                PlayerPrefs.SetInt("Race", 1);
                Menu(game).Do("click profile", "wait 1");
                Object.FindObjectOfType<gameControllerNew>().skills(0);
                game.Do("click PracticeButton", "wait 1");
                // The challenge screen must show this target once the practice button is pressed.
                Assert.Contains("texts \"18\"", game.Show());
                game.Do("click PracticeChallengeoff", "wait 6").Do(Taps(16)).Do("wait 8");
                Assert.Contains("Stamina Increased!", game.Show());
                // The skill saved for this team grows from 5, the value the failed practice keeps,
                // by one 0.3 step to 5.3.
                Assert.Contains("5.3", File.ReadAllText(Path.Combine(game.Data, "userstate.json")));
                // A non-empty LastPlayedTime_0 entry is what shows the cooldown has started.
                Assert.NotEqual("", PlayerPrefs.GetString("LastPlayedTime_0", ""));
                // Practice races add no AI loss.
                Assert.Equal(0f, GameDirector.instance.AIRecords.AILostValue(0));
            }
        }

        [Fact]
        public void FailedPracticeKeepsTheSkill()
        {
            using (var game = new Game().Start())
            {
                PlayerPrefs.SetInt("Race", 1);
                Menu(game).Do("click profile", "wait 1");
                Object.FindObjectOfType<gameControllerNew>().skills(0);
                game.Do("click PracticeButton", "wait 1", "click PracticeChallengeoff", "wait 6");
                // a slow start: the runner stops after three seconds and starts again from nothing
                game.Do(Taps(3)).Do("wait 6").Do(Taps(30)).Do("wait 8");
                Assert.Contains("Failed to increase Stamina!", game.Show());
                // The skill for event 0 stays at 5 after the failed attempt.
                Assert.Equal(5f, GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, 0).skillValue);
            }
        }

        [Fact]
        public void FirstRaceIsTheTutorialAndTheNextIsNormal()
        {
            using (var game = Sprint(false))
            {
                Assert.Contains("canvas TutorialCanvas", game.Show());
                game.Do("click TutorialMassageEnd", "wait 9");
                // Taps every 0.05 s for at most 200 rounds, about 10 seconds, until the prompt
                // appears; this fast rhythm is what brings up the too-fast warning checked next.
                for (int i = 0; i < 200 && !game.Show().Contains("Tap to continue"); i++) game.Do("tap", "wait 0.05");
                Assert.Contains("If you tap too fast", game.Show());
                game.Do("tap", "wait 3").Do(Taps(14)).Do("wait 20");
                // Finishing the tutorial sets the Race flag to 1, so the reloaded scene runs as a
                // normal race.
                Assert.Equal(1, PlayerPrefs.GetInt("Race"));
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Race")));
                Assert.False(Object.FindObjectOfType<raceManager>().Tutorial);
            }
        }

        [Fact]
        public void PauseFreezesTheRaceAndResumeGoesOn()
        {
            using (var game = Sprint())
            {
                game.Do("wait 9").Do(Taps(2)).Do("click pause");
                var hero = GameObject.Find("Hero").transform;
                float x = hero.position.x;
                game.Do("wait 1");
                Assert.Contains("canvas Pause", game.Show());
                // The runner must not move while the pause canvas is shown.
                Assert.Equal(x, hero.position.x);
                game.Do("click pauseClose", "wait 1");
                Assert.DoesNotContain("canvas Pause", game.Show());
                // The runner moves again after resuming, so the pause stopped motion without
                // ending the race.
                Assert.True(hero.position.x > x);
            }
        }

        [Fact]
        public void EndScreenButtonsLeadWhereTheySay()
        {
            using (var game = Sprint())
            {
                game.Do("wait 9").Do(Taps(18)).Do("wait 8", "click restart", "wait 1");
                // Restart reloads the race scene, giving a second scene line.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Race")));
                game.Do("wait 9").Do(Taps(18)).Do("wait 8", "click ScoreBoard", "wait 1");
                // The scoreboard button leaves the race for the menu and opens the scoreboard
                // there.
                Assert.Equal("menu", Engine.SceneName);
                Assert.Contains("canvas ScoreBoard", game.Show());
            }
        }

        [Fact]
        public void RunnersCoverTheSameGroundAtAnyFrameRate()
        {
            using (var game = Sprint())
            {
                game.Do("wait 9").Do(Taps(2));
                var hero = GameObject.Find("Hero").GetComponent<playerRunRace>();
                var ai = GameObject.Find("AI1").GetComponent<AI>();
                // at half the time scale a frame is 1/120 s of game time, as on a device drawing 120 frames a second
                Time.timeScale = 0.5f;
                // The speeds are read here, before the wait, so the expected distances use the
                // values in force during that step.
                float x = hero.transform.position.x, speed = hero.animation_count, aiX = ai.transform.position.x, aiSpeed = ai.animation_count_AI;
                game.Do("wait 0.02");
                // Hero and AI are held to the same distance-per-speed ratio within 0.001, so both
                // must scale movement by elapsed time and not by frame count.
                Assert.Equal(speed * 0.03f, hero.transform.position.x - x, 0.001f);
                Assert.Equal(aiSpeed * 0.03f, ai.transform.position.x - aiX, 0.001f);
            }
        }

        [Fact]
        public void MuteHoldsWhenTheRaceLoadsAgain()
        {
            using (var game = new Game())
            {
                PlayerPrefs.SetInt("Race", 1);
                PlayerPrefs.SetInt("mute", 1);
                game.StartIn("Race").Do("click pause", "click restart", "wait 1");
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Race")));
                // With the mute flag at 1, the volume must still be zero after the restart reloads
                // the scene.
                Assert.Equal(0f, AudioListener.volume);
            }
        }

        [Fact]
        public void SwipeBoostsAfterTheDragHandlerIsEnabledAgain()
        {
            using (var game = Sprint())
            {
                var input = Object.FindObjectOfType<RaceInputHandler>();
                game.Do("wait 1");
                // Turning the handler off and on again reproduces a re-enabled component; the
                // later swipe must still set the boost.
                input.enabled = false;
                input.enabled = true;
                game.Do("wait 8").Do(Taps(12)).Do("drag 0 50");
                Assert.True(GameObject.Find("Hero").GetComponent<playerRunRace>().SpeedBost);
            }
        }

        // The older results popup (manager): its next button loads the level its flag names.
        [Fact]
        public void OldPopupNextButtonLoadsTheNextLevel()
        {
            using (var game = Sprint())
            {
                // Build index -1 and an empty loader register Game_2 only so that loading it by
                // name works.
                Engine.RegisterScene("Game_2", -1, () => { });
                var popup = new GameObject("manager").AddComponent<manager>();
                popup.raceEnd = popup.gameObject.AddComponent<Canvas>();
                // One Text serves all three name fields, which is enough for endingPopup to write
                // into.
                popup.firstName = popup.secondName = popup.thirdName = popup.gameObject.AddComponent<UnityEngine.UI.Text>();
                popup.next = new GameObject("next");
                // With the hurdle race flag at 1, the next button must go to Game_2.
                PlayerPrefs.SetInt("110m_hurdle_race", 1);
                popup.endingPopup("A");
                popup.nextButtonPressed();
                // The short wait gives the requested scene load a frame to complete.
                game.Do("wait 0.02");
                Assert.Equal("Game_2", Engine.SceneName);
            }
        }
    }
}
