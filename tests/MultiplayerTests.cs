/*
 * Starts a scene, then scripts a real-time room through the host's remote commands (match, join,
 * send, leave, fail, show). It checks how opponents are placed and moved, when the race gun fires,
 * what the local hero sends, and that leaving a match clears the room. The RunUp and TakeOff
 * helpers from LongJumpTests drive the networked long-jump hero, so their state checks apply to it
 * too.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Real-time matches, begun behind the lite lock (--scene, then the host's `remote match`, as the menu's Play would).</summary>
    public class MultiplayerTests
    {
        static MultiplayerController Mp { get { return MultiplayerController.Instance; } }

        [Fact]
        public void RaceOpponentsTakeTheirLanesMoveByTheirUpdatesAndTheGunWaitsForAllReady()
        {
            using (var game = new Game().StartIn("Race"))
            {
                // Opens a match for 3 opponents, who appear in the order they join.
                game.Do("remote match 3", "remote join Ana", "remote join Bo", "remote join Cy", "wait 0.5");
                Assert.Equal(new[] { "Ana", "Bo", "Cy" }, Mp.opponents.Select(o => o.Name));
                // The first two take lanes at z -1 and 1.
                Assert.Equal(new[] { -1f, 1f }, Mp.opponents.Take(2).Select(o => o.transform.position.z));
                var timer = Object.FindObjectOfType<timerTwo>();

                // Bo is not ready: the team canvas passes and no gun fires.
                game.Do("remote send Ana 700 -1 3 1", "remote send Bo 725.24 1 0 0", "wait 7");
                // A startTime of false means the gun has not fired.
                Assert.False(timer.startTime);
                // Ana's update moves her to x 700, its first number, and its last number, 1, marks
                // her ready. Bo's last number is 0.
                Assert.True(Mp.opponents[0].transform.position.x == 700f && Mp.opponents[0].ReadyPlayer);

                // Bo is ready, Cy never is, until Cy leaves: those still in the room are all ready.
                game.Do("remote send Bo 725.24 1 0 1", "wait 6");
                Assert.False(timer.startTime);
                game.Do("remote leave Cy", "wait 6");
                // With Cy gone, the ready check passes and the gun fires.
                Assert.True(timer.startTime, game.Output.ToString());
                // The last message sent after the start begins with the byte 'U'.
                Assert.Equal((byte)'U', PlayGamesPlatform.Instance.RealTime.LastSent[0]);
            }
        }

        [Fact]
        public void LongJumpOpponentsAreSetUpTakeTheirUpdatesAndTheHeroSendsItsJump()
        {
            using (var game = new Game().StartIn("Long Jump"))
            {
                PlayerPrefs.SetInt("Long Jump", 1); // the tutorial done, for the match's scene
                game.Do("remote match 1", "remote join Ana", "wait 0.5", "remote send Ana 1500 -24 0 1", "wait 3.2");
                var ana = Mp.opponentsLongJump.Single();
                // Ana gets id 2, and the last number of her update makes her ready.
                Assert.True(ana.OpponentName == "Ana" && ana.id == 2 && ana.ReadyPlayer);
                var h = GameObject.Find("HeroMulti").GetComponent<HeroLongJumpScript>();
                LongJumpTests.RunUp(game, h);
                // Nothing is sent during the run-up.
                Assert.Null(PlayGamesPlatform.Instance.RealTime.LastSent);
                LongJumpTests.TakeOff(game, h, 40f);
                // Taking off sends a message that begins with 'L'.
                Assert.Equal((byte)'L', PlayGamesPlatform.Instance.RealTime.LastSent[0]);
            }
        }

        [Fact]
        public void AFailedMatchSendsTheMenuBackAndAnExitLeavesTheRoom()
        {
            using (var game = new Game().StartIn("menu"))
            {
                // A failed match returns to the game select canvas and leaves no room.
                game.Do("wait 1", "remote match 1", "remote fail", "wait 0.2");
                Assert.Contains("canvas GameSelect", game.Show());
                Assert.StartsWith("room: no room", game.Show("remote show"));
            }
            using (var game = new Game().StartIn("Race"))
            {
                // Pause and then menu leaves the room and loads the menu scene.
                game.Do("remote match 1", "remote join Ana", "wait 0.5", "click pause", "click menu", "wait 0.5");
                Assert.StartsWith("room: no room", game.Show("remote show"));
                Assert.Contains("scene: menu", game.Output.ToString());
            }
            using (var game = new Game().StartIn("Long Jump"))
            {
                PlayerPrefs.SetInt("Long Jump", 1);
                game.Do("remote match 1", "remote join Ana", "wait 0.5");
                // Turn is set to 2 first so that its reset to 0 by the profile button can be seen.
                GameDirector.instance.Turn = 2;
                Object.FindObjectOfType<MainGameController>().ProfileButton();
                game.Do("wait 0.5");
                Assert.StartsWith("room: no room", game.Show("remote show"));
                Assert.Equal(0, GameDirector.instance.Turn);
            }
        }
    }
}
