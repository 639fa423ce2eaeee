/*
 * Plays the long jump with taps and single frames, reading the hero script's state (canJump, foul,
 * animation_count, amount, angleMoving) to decide when to act instead of relying on fixed waits
 * alone. Begin writes the tutorial flag before the scene starts. RunUp, TakeOff and Land make up
 * one jump, and NextTurn must follow Land before the next Jump, because it uses up the reload and
 * the next scene's board. RunUp and TakeOff are internal so that the multiplayer tests can drive
 * the networked hero the same way.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LongJumpTests
    {
        /// <summary>
        /// The hero is looked up on every read because each turn reloads the scene, and a kept
        /// reference would belong to the old one.
        /// </summary>
        static HeroLongJumpScript Hero { get { return UnityEngine.Object.FindObjectOfType<HeroLongJumpScript>(); } }

        /// <summary>Behind the lite lock, with the tutorial already done (as after a first play).</summary>
        static Game Begin(bool tutorialDone = true)
        {
            var game = new Game();
            // The key is the scene name, which is the same key that completing the tutorial
            // writes.
            if (tutorialDone) PlayerPrefs.SetInt("Long Jump", 1);
            return game.StartIn("Long Jump");
        }

        /// <summary>Taps the run-up (closing any tutorial prompt) until the hero can take off or fouls.</summary>
        internal static void RunUp(Game game, HeroLongJumpScript h)
        {
            // The loop stops once take-off is possible or a foul is called. The cap of 600 steps
            // keeps a stuck run from hanging, so it fails at later asserts instead.
            for (int i = 0; i < 600 && !h.canJump && !h.foul; i++)
            {
                // A tap is made only while a tutorial prompt is showing or outside slow motion. In
                // slow motion a tap is what TakeOff uses to jump, so RunUp holds off.
                if (h.TutorialTapToContinue.gameObject.activeSelf || !h.SlowMo) game.Do("tap");
                // fast up to top speed, then slower, so the bar stays out of the red
                game.Player.Wait(h.animation_count < h.maxSpeed ? 0.1f : 0.2f);
            }
        }

        /// <summary>In slow motion, takes off as the sweep passes angle.</summary>
        internal static void TakeOff(Game game, HeroLongJumpScript h, float angle)
        {
            // Getting here without canJump means RunUp ended on a foul or on its cap, and the game
            // output is attached to the failure.
            Assert.True(h.canJump, game.Output.ToString());
            // Steps single frames, at most 300, until the sweep has stopped at or past angle. With
            // angle 44, for example, it waits for amount >= 44 with angleMoving false.
            for (int i = 0; i < 300 && !(h.amount >= angle && !h.angleMoving); i++) game.Player.Frame();
            game.Do("tap");
        }

        /// <summary>The run-up, then the take-off at angle (no take-off: runs through), the landing and the turn board.</summary>
        static void Jump(Game game, float angle = 44f)
        {
            // One lookup serves all three steps, because the hero stays the same within a jump.
            var h = Hero;
            RunUp(game, h);
            // An angle of 0 or below skips TakeOff, and Land still waits for the landing or the
            // foul.
            if (angle > 0f) TakeOff(game, h, angle);
            Land(game);
        }

        /// <summary>The landing (or the foul) and the turn board.</summary>
        static void Land(Game game)
        {
            // functionCalled marks the end of the jump for this wait, which is capped at 10 s.
            game.Until(() => Hero.functionCalled, 10f);
            game.Player.Wait(2.1f); // the turn board
        }

        /// <summary>Waits for the reload (3 s after the landing) and skips the next scene's board with a tap.</summary>
        static void NextTurn(Game game)
        {
            // 1.5 s added to Land's 2.1 s gives 3.6 s, which passes the 3 s reload.
            game.Player.Wait(1.5f);
            game.Do("tap");
            game.Player.Wait(0.2f);
        }

        [Fact]
        public void ThreeJumpsShowEachDistanceThenRankTheBestAndSaveIt()
        {
            using (var game = Begin())
            {
                // Signs in before play, since the end of the test checks the posted score. The
                // callback ignores the result.
                PlayGamesPlatform.Instance.Authenticate(ok => { });
                // 3.2 s clears the 3 s intro.
                game.Player.Wait(3.2f);
                var d = GameDirector.instance;
                for (int turn = 0; turn < 3; turn++)
                {
                    // The first two jumps use 30 and the third uses 44, so the series does not
                    // repeat one take-off angle.
                    Jump(game, turn == 2 ? 44f : 30f);
                    Assert.Equal(turn + 1, d.Turn);
                    // A distance above 2 shows that the take-off counted, and the output is
                    // attached if it did not.
                    Assert.True(d.HeroTurnInfo[turn].PlayerScore > 2, game.Output.ToString());
                    Assert.Contains("\"" + d.HeroTurnInfo[turn].PlayerScore + "\"", game.Show());
                    // There is no NextTurn after the third jump, because the end screen follows
                    // instead of a reload.
                    if (turn < 2) NextTurn(game);
                }
                game.Player.Wait(6);
                var best = d.HeroTurnInfo.Max(s => s.PlayerScore);
                var show = game.Show();
                Assert.Contains("canvas EndCanvas", show);
                // The end board rounds to one decimal, as in the javelin board.
                Assert.Contains("\"" + Math.Round(best, 1) + "\"", show);
                // Daily board index 2 is this event. The stored text is parsed, and both sides are
                // rounded to two decimals so that float formatting cannot cause a mismatch.
                Assert.Equal(Math.Round(d.HeroTurnInfo.Max(s => s.PlayerScore), 2), Math.Round(double.Parse(LeaderBoard.DailyScore[2].playerScore), 2));
                // Each posted line is split on tabs. Column 0 holds the board id and column 3 the
                // value.
                var posted = File.ReadAllLines(Path.Combine(game.Data, "gpgs_scores.txt")).Select(l => l.Split('\t'));
                // The posted value is the best rounded to one decimal, then truncated by the cast:
                // 7.46 becomes 7.5, which becomes 7.
                Assert.Contains(posted, r => r[0] == d.leaderBoard.LeaderBoardId(2) && r[3] == "" + (long)Math.Round(best, 1));
            }
        }

        [Fact]
        public void RunningOverTheLineIsAFoul()
        {
            using (var game = Begin())
            {
                // A fast run-up, kept up over the line.
                game.Do("wait 3");
                // 3 s of taps at 0.1 s, then 3 s at 0.15 s, with no TakeOff, so the hero never
                // jumps.
                for (int i = 0; i < 50; i++) game.Do("tap", i < 30 ? "wait 0.1" : "wait 0.15");
                Land(game);
                var d = GameDirector.instance;
                Assert.True(Hero.foul);
                Assert.Equal(1, d.Turn);
                // A foul scores 0, which the board shows as "0".
                Assert.Equal(0, d.HeroTurnInfo[0].PlayerScore);
                var show = game.Show();
                Assert.Contains("NewGameUI/Counting/foul", show);
                Assert.Contains("\"0\"", show);
                // No slow motion after the foul: the next turn comes 3 s later.
                game.Do("wait 4");
                // Two loads of the scene: the start, and the reload for turn 2.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l == "scene: Long Jump"));
                // The foul path must also leave no exception in the output.
                Assert.DoesNotContain("exception", game.Output.ToString());
            }
        }

        [Fact]
        public void PracticeBeatsTheChallengeDistanceAndRaisesTheSkill()
        {
            using (var game = Begin())
            {
                var d = GameDirector.instance;
                d.GameStateManager.UpdateGameSkill(2, 1.5f); // five practice wins: level 5, an 8 m challenge
                d.PracticeCheck(true);
                // Reloads so that the scene starts in practice mode at the raised level.
                Engine.LoadScene("Long Jump");
                game.Player.Wait(0.2f);
                // The skill is read after the reload but before the jump, so the 0.3 gain is
                // measured from this value.
                float skill = d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 2).skillValue;
                Assert.Contains("canvas ChallengeCanvas: texts \"8\"", game.Show());
                game.Do("click PracticeChallengeoff");
                Jump(game, 44f);
                // The distance reached goes into the failure message.
                Assert.True(Hero.coverdDistance >= 8f, Hero.coverdDistance.ToString());
                game.Player.Wait(5);
                Assert.Contains("\"Stamina Increased!\"", game.Show());
                Assert.Equal(skill + 0.3f, d.GameStateManager.GetGameSkill(d.SelectedTeam.id, 2).skillValue, 3);
                Assert.True(d.ServerTimer.GetTime(2) < DateTime.Now.AddSeconds(1));
            }
        }

        [Fact]
        public void TutorialJumpCompletesTheTutorial()
        {
            using (var game = Begin(false))
            {
                // With the flag unset, the tutorial's canvas comes first.
                Assert.Contains("canvas TutorialCanvas", game.Show());
                game.Do("click TutorialMassageEnd");
                Jump(game, 44f);
                game.Player.Wait(4);
                // Completion writes the flag that Begin(true) sets ahead of time.
                Assert.Equal(1, PlayerPrefs.GetInt("Long Jump"));
                // Exactly two loads of the scene are expected, and the screen and output are
                // attached to any failure.
                Assert.True(2 == game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Long Jump")), game.Show() + game.Output);
                Assert.Contains("canvas PlayerSelectedCanvas", game.Show() + game.Output);
            }
        }

        [Fact]
        public void PauseStopsTheRunUntilClosed()
        {
            using (var game = Begin())
            {
                game.Player.Wait(3.2f);
                // Ten taps get the hero moving before the pause.
                for (int i = 0; i < 10; i++) game.Do("tap", "wait 0.1");
                game.Do("click pause");
                float x = Hero.transform.position.x;
                // Taps made during the pause must not advance the run.
                game.Do("wait 2", "tap", "tap");
                // Time scale stays at 0 even after the taps.
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(x, Hero.transform.position.x);
                Assert.Contains("canvas PauseCanvas", game.Show());
                game.Do("click pauseClose", "wait 0.5");
                Assert.Equal(1f, Time.timeScale);
                // The hero script is still enabled after closing, so the run can go on.
                Assert.True(Hero.enabled);
                Assert.DoesNotContain("canvas PauseCanvas", game.Show());
            }
        }
    }
}
