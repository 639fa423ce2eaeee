/*
 * Drives the discus event through the Game harness: each test starts behind the lite-edition lock
 * in the Disk scene, waits for the hero to be ready, then feeds swipes, taps and single frames and
 * checks the scores, images and canvases the game shows. Started marks the tutorial as played so
 * the swing begins at once; Swing and Throw build on it, Throw adding a count of frames to set the
 * release angle. The hero and manager are looked up lazily and cached in static fields, while
 * GameDirector.instance carries the turn count and per-turn scores across the scene reloads
 * between turns.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Discus (scene "Disk", locked in the lite edition: every test begins behind the lock with StartIn).
    public class DiscusTests
    {
        /// <summary>
        /// Static, so a cached hero or manager outlives a single test; the properties below search
        /// again only when the cached one compares equal to null.
        /// </summary>
        static DiskHeroNew hero;
        static DiskManagerNew manager;
        // The current scene's hero and manager (found again after a scene load).
        static DiskHeroNew Hero { get { return hero != null ? hero : (hero = UnityEngine.Object.FindObjectOfType<DiskHeroNew>()); } }
        /// <summary>
        /// Same lazy lookup as Hero; the tutorial test checks Manager != null before using it,
        /// since the search finds nothing while no manager exists.
        /// </summary>
        static DiskManagerNew Manager { get { return manager != null ? manager : (manager = UnityEngine.Object.FindObjectOfType<DiskManagerNew>()); } }

        /// <summary>The scene with the tutorial already played (PlayerPrefs[game name] = 1), as on a second visit.</summary>
        static Game Started()
        {
            var game = new Game();
            // The key is the game's name and 1 skips the tutorial; the first-visit tutorial test
            // does not set it, and so gets the tutorial canvas.
            PlayerPrefs.SetInt("Discus Throw", 1);
            return game.StartIn("Disk");
        }

        /// <summary>Waits for the start and swipes left, right, left in their windows, up to the angle.</summary>
        static void Swing(Game game)
        {
            // The null check covers the frames before the scene has created the hero; up to 20 s
            // are allowed for FirstLeft.
            game.Until(() => Hero != null && Hero.FirstLeft, 20f);
            // The 0.6 s and 1.2 s waits place each swipe in its window; the foul test repeats this
            // sequence without the later tap to let the throw run out.
            game.Do("swipe left", "wait 0.6", "swipe right", "wait 1.2", "swipe left");
            // The angle rises from here, so Throw counts its frames from this point.
            game.Until(() => Hero.CanThrow, 5f);
        }

        /// <summary>The swing, then a tap after the angle has risen for the given frames (2.5 degrees each).</summary>
        static void Throw(Game game, int angleFrames = 18)
        {
            Swing(game);
            // Single frames rather than a timed wait make the angle exact: at 2.5 degrees a frame
            // the default 18 frames give 45 degrees, and 40 frames give 100.
            for (int i = 0; i < angleFrames; i++) game.Player.Frame();
            // The tap releases the disc at the angle reached.
            game.Do("tap");
        }

        [Fact]
        public void ThreeThrowsShowTheirDistancesThenTheEndBoardRanksAndSavesTheBest()
        {
            using (var game = Started())
            {
                // Signs in to Play Games before the throws; the end checks expect the best score
                // in gpgs_scores.txt.
                GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(ok => { }, false);
                for (int turn = 0; turn < 3; turn++)
                {
                    // 14, 18 and 22 frames give 35, 45 and 55 degrees, all below the 90 that
                    // fouls, so every turn scores.
                    Throw(game, 14 + 4 * turn);
                    game.Until(() => Manager.ScoreBoard.activeSelf, 6f);
                    // HeroTurnScors is indexed by turn from 0 and is read as soon as the
                    // scoreboard is active.
                    string shown = Manager.HeroTurnScors[turn].text;
                    Assert.True(float.Parse(shown) > 20f, shown);
                    // The board must show exactly PlayerScore.ToString(), not a rounded form.
                    Assert.Equal(shown, GameDirector.instance.HeroTurnInfo[turn].PlayerScore.ToString());
                    // Turn counts finished turns, so after turn index 0 it is 1.
                    Assert.Equal(turn + 1, GameDirector.instance.Turn);
                }
                // The third turn's scene showed the earlier throws on its scoreboard too.
                for (int turn = 0; turn < 3; turn++) Assert.Equal(GameDirector.instance.HeroTurnInfo[turn].PlayerScore.ToString(), Manager.HeroTurnScors[turn].text);
                // The end canvas follows the third scoreboard; up to 6 s are allowed.
                game.Until(() => Manager.EndCanvas.enabled, 6f);
                double best = Math.Max(GameDirector.instance.HeroTurnInfo[0].PlayerScore, Math.Max(GameDirector.instance.HeroTurnInfo[1].PlayerScore, GameDirector.instance.HeroTurnInfo[2].PlayerScore));
                string end = game.Show();
                Assert.Contains("canvas EndCanvas", end);
                // The end board shows the best rounded to one decimal as a quoted text in the Show
                // dump; for a best of 42.37 that is "42.4".
                Assert.Contains("\"" + Math.Round(best, 1) + "\"", end);
                // The leaderboard value is that rounded best cast to long, so 42.4 is written as
                // 42, between tabs in its row.
                Assert.Contains("\t" + (long)Math.Round(best, 1) + "\t", File.ReadAllText(Path.Combine(game.Data, "gpgs_scores.txt")));
                // Index 6 is the discus slot of the daily bests, the same number the practice test
                // uses for the skill; the entry keeps two decimals, 42.37 for that same best.
                Assert.Equal(Math.Round(best, 2).ToString(), LeaderBoard.DailyScore[6].playerScore);
                // The saved scoreboard.json must hold the same quoted string.
                Assert.Contains("\"" + LeaderBoard.DailyScore[6].playerScore + "\"", File.ReadAllText(Path.Combine(game.Data, "scoreboard.json")));
            }
        }

        [Fact]
        public void DiscInTheCircleOrReleaseAfterThrowEndIsAFoul()
        {
            using (var game = Started())
            {
                // An angle past 90 degrees sends the disc back into the circle ("Faul").
                Throw(game, 40);
                // A foul still ends the turn, so Turn reaching 1 marks the first throw as done.
                game.Until(() => GameDirector.instance.Turn == 1, 6f);
                // The foul is shown by swapping the counting image's override sprite, checked here
                // by its name.
                Assert.Equal("Counting/Foul", Manager.gameImage.GetComponent<Image>().overrideSprite.name);
                // A foul scores 0 and leaves the flag at position 0.
                Assert.Equal(0, GameDirector.instance.HeroTurnInfo[0].PlayerScore);
                Assert.Equal(0f, GameDirector.instance.HeroTurnInfo[0].FlagPosition);

                // No tap: the throw clip's ThrowEnd event fouls.
                game.Until(() => Hero != null && Hero.FirstLeft, 20f);
                game.Do("swipe left", "wait 0.6", "swipe right", "wait 1.2", "swipe left");
                // Without a tap the turn ends only at ThrowEnd; up to 8 s are allowed for the
                // second turn.
                game.Until(() => GameDirector.instance.Turn == 2, 8f);
                // No tap released the disc, and DiscusThrow must be false.
                Assert.False(Hero.DiscusThrow);
                // The second turn's board entry shows "0".
                Assert.Equal("0", Manager.HeroTurnScors[1].text);
            }
        }

        [Fact]
        public void FoulFartherThanTheDailyBestLeavesTheDailyBest()
        {
            using (var game = Started())
            {
                game.Until(() => Hero != null && Hero.FirstLeft, 20f);
                // The entry object before the call; Assert.Same below demands that very object
                // afterwards, so even a replacement with equal values fails.
                var daily = LeaderBoard.DailyScore[6];
                // By the test's name, this reports a foul ten beyond ScoreOfTheDay, the day's best
                // read from MainGameController on the manager's object.
                Manager.complete(1, false, true, "Hero", Manager.GetComponent<MainGameController>().ScoreOfTheDay + 10f, false);
                Assert.Same(daily, LeaderBoard.DailyScore[6]);
            }
        }

        [Fact]
        public void InputDisabledAndEnabledAgainStillTakesTheSwipes()
        {
            using (var game = Started())
            {
                game.Until(() => Hero != null && Hero.FirstLeft, 20f);
                var input = Hero.GetComponent<DiskInputHandlerNew>();
                // Switching the handler off and on again must leave it taking swipes: Swing below
                // reaches CanThrow only if all three swipes register.
                input.enabled = false;
                input.enabled = true;
                Swing(game);
            }
        }

        [Fact]
        public void PracticeThrowPastTheChallengeRaisesTheSkillAndShowsTheLevelUp()
        {
            using (var game = Started())
            {
                // Practice as the profile's practice button starts it: the flag, then the event's scene.
                GameDirector.instance.PracticeCheck(true);
                // The reload after setting the practice flag starts the event in practice; half a
                // second later the challenge canvas must be up.
                UnityEngine.SceneManagement.SceneManager.LoadScene("Disk");
                game.Do("wait 0.5");
                // The challenge canvas's first text is 50.
                Assert.Contains("canvas ChallengeCanvas: texts \"50\"", game.Show());
                // The selected team's skill for event 6, read before the throw to compare
                // afterwards.
                float skill = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, 6).skillValue;
                // Closes the challenge canvas so the swing can begin.
                game.Do("click PracticeChallengeoff");
                // The default 18 frames, 45 degrees.
                Throw(game);
                // Waits for the level-up sprite on the counting image, then for the practice
                // canvas.
                game.Until(() => Manager.gameImage.activeSelf && Manager.gameImage.GetComponent<Image>().overrideSprite.name == "NewGameUI/Counting/Levelup", 6f);
                game.Until(() => Manager.Practice.enabled, 6f);
                Assert.Contains("\"Stamina Increased!\"", game.Show());
                // A passed practice adds 0.3 to the skill, compared to 3 decimal places to absorb
                // float rounding.
                Assert.Equal(skill + 0.3f, GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, 6).skillValue, 3);
                // Practice throws do not count as turns.
                Assert.Equal(0, GameDirector.instance.Turn);
            }
        }

        [Fact]
        public void FirstVisitTutorialPausesForItsTwoHintsThenCompletesAndRestartsTheEvent()
        {
            // Unlike Started, no PlayerPrefs entry is set for the game here, so the first-visit
            // tutorial runs.
            using (var game = new Game().StartIn("Disk"))
            {
                Assert.Contains("canvas TutorialCanvas", game.Show());
                // Dismisses the opening message; the hero then reaches the first hint.
                game.Do("click TutorialMassageEnd");
                // The first hint holds the event until it is tapped.
                game.Until(() => Hero.TutorialTapToContinue.gameObject.activeSelf, 20f);
                Assert.Contains("Swipe left then right", game.Show());
                game.Do("tap");
                game.Until(() => Hero.FirstLeft, 3f);
                game.Do("swipe left", "wait 0.6", "swipe right", "wait 1.2", "swipe left");
                // The second hint comes after the swing and before the angle: CanThrow stays false
                // while it shows.
                game.Until(() => Hero.TutorialTapToContinue.gameObject.activeSelf, 8f);
                Assert.False(Hero.CanThrow);
                game.Do("tap");
                game.Until(() => Hero.CanThrow, 3f);
                // The same 18 frames (45 degrees) as the default Throw.
                for (int i = 0; i < 18; i++) game.Player.Frame();
                game.Do("tap");
                game.Until(() => Manager.TutorialCompleteCanvas.enabled, 6f);
                // Completing the tutorial stores 1 under the game's name, the value Started sets
                // by hand.
                Assert.Equal(1, PlayerPrefs.GetInt("Discus Throw"));
                // The event restarts in a fresh scene, so Manager can be missing for a while;
                // PlayerSelectedCanvas marks the new start, with Turn back at 0.
                game.Until(() => Manager != null && Manager.PlayerSelectedCanvas.enabled, 6f);
                Assert.Equal(0, GameDirector.instance.Turn);
            }
        }

        [Fact]
        public void PauseFreezesTheThrowUntilClosed()
        {
            using (var game = Started())
            {
                Swing(game);
                // A 5 s wait while paused; with timeScale 0 the throw must not advance.
                game.Do("click pause", "wait 5");
                Assert.Equal(0f, Time.timeScale);
                Assert.True(Manager.PauseCanvas.enabled);
                Assert.Equal(0, GameDirector.instance.Turn); // ThrowEnd has not come
                // Closing restores timeScale 1; the 0.6 s wait lets the canvas close.
                game.Do("click pauseClose", "wait 0.6");
                Assert.Equal(1f, Time.timeScale);
                Assert.False(Manager.PauseCanvas.enabled);
                // The throw is still waiting for its release, so a tap after the pause completes
                // the first turn.
                game.Do("tap");
                game.Until(() => GameDirector.instance.Turn == 1, 6f);
            }
        }
    }
}
