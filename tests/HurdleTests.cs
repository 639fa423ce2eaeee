/*
 * Plays the hurdle race through the Game harness with scripted taps, checking places and saved
 * scores, crashes, false starts, practice skill, the tutorial freeze and pause. Hurdles starts the
 * scene with or without the tutorial. Run plays the part of a player, reading the hero's position
 * every tenth of a second to pick a run or jump tap. The last two tests add older runner and
 * countdown components to the running scene and check them directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The hurdle race (event 1, scene "Hurdle Race").
    public class HurdleTests
    {
        static Game Hurdles(bool tutorialDone = true)
        {
            var game = new Game();
            // 1 under the scene's name marks the tutorial as done.
            if (tutorialDone) PlayerPrefs.SetInt("Hurdle Race", 1);
            return game.StartIn("Hurdle Race");
        }

        // The player: a run tap (right half) every 0.1 s, and a jump tap (left half) when the next row is 1.8 to 3.5 units ahead.
        static void Run(Game game, float seconds, bool jump = true)
        {
            // Looked up once; its position is read fresh at each step.
            var hero = GameObject.Find("Hero").transform;
            // Ten steps a second, so Run(game, 20) makes 200 taps.
            for (int i = 0; i < seconds * 10; i++)
            {
                // Hurdle rows are taken as every 20 units from 730 to 890; next starts at the
                // first row and steps past any row more than 1 unit behind the hero.
                float x = hero.position.x, next = 730f;
                while (next < x - 1f) next += 20f;
                // Trace: at x = 747 the loop moves next from 730 to 750, 3 units ahead and inside
                // 1.8 to 3.5, so a jump; at x = 745 the row is 5 ahead, so a run tap; past 890 no
                // row is jumped.
                bool ahead = next <= 890f && next - x >= 1.8f && next - x <= 3.5f;
                // A jump tap is sent only while the hero is below 7.3 in height.
                game.Do(jump && ahead && hero.position.y < 7.3f ? "tap left" : "tap right", "wait 0.1");
            }
        }

        /// <summary>
        /// A knocked hurdle is counted by its MeshCollider being switched off.
        /// </summary>
        static int Crashes(Game game) { return Object.FindObjectsOfType<hurdle_down>().Count(h => !h.GetComponent<MeshCollider>().enabled); }

        [Fact]
        public void NormalRaceOverTheHurdlesShowsThePlacesAndSavesTheResults()
        {
            using (var game = Hurdles())
            {
                // Nine seconds cover the countdown to the gun.
                game.Do("wait 9");
                Run(game, 20);
                game.Do("wait 8");
                Assert.Equal(0, Crashes(game));
                var end = game.Show().Split('\n').First(l => l.Contains("canvas EndPopUp"));
                // The end popup line must hold four quoted numbers, integer or decimal.
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(end, "\"\\d+(\\.\\d+)?\"").Count);
                // 11Scores holds this event's time, over 10 for a full run.
                Assert.True(PlayerPrefs.GetFloat("11Scores") > 10f);
                var daily = SimpleJSON.JSON.Parse(File.ReadAllText(Path.Combine(game.Data, "scoreboard.json")))["Games"]["1"].AsArray;
                // scoreboard.json keeps Games["1"] as an array whose second element is that time
                // as text.
                Assert.Equal(PlayerPrefs.GetFloat("11Scores").ToString(), daily[1].Value);
                var records = GameDirector.instance.AIRecords;
                // Exactly one win or loss against the AI is recorded for event 1.
                Assert.Equal(1, records.AIWinValue(1) + records.AILostValue(1));
                game.Do("click restart", "wait 1");
                // Restart loads the scene again, so its scene line appears twice.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Hurdle Race")));
            }
        }

        [Fact]
        public void RunningIntoAHurdleCrashesAndSlowsTheHero()
        {
            using (var game = Hurdles())
            {
                game.Do("wait 9");
                var hero = GameObject.Find("Hero").GetComponent<hudleHeroNew>();
                // Run taps only, at most 60 (6 s), stopping at the first knocked hurdle.
                for (int i = 0; i < 60 && Crashes(game) == 0; i++) game.Do("tap right", "wait 0.1");
                Assert.True(hero.crash);
                // A crash leaves animation_count at 0, and a further tap does not raise it yet.
                Assert.Equal(0f, hero.animation_count);
                game.Do("tap right", "wait 0.1");
                Assert.Equal(0f, hero.animation_count);
            }
        }

        [Fact]
        public void TapBeforeTheGunIsAFoul()
        {
            using (var game = Hurdles())
            {
                // The tap at 7 s comes before the gun; 4 s later the Foul canvas shows with time
                // stopped.
                game.Do("wait 7", "tap right", "wait 4");
                Assert.Contains("canvas Foul", game.Show());
                Assert.Equal(0f, Time.timeScale);
                game.Do("click menu", "wait 1");
                // The true argument compares the scene name without regard to case.
                Assert.Equal("menu", Engine.SceneName, true);
            }
        }

        [Fact]
        public void PracticeWinRaisesTheSkillAndStartsTheCooldown()
        {
            using (var game = new Game().Start())
            {
                PlayerPrefs.SetInt("Hurdle Race", 1);
                game.Do("click errorMsgPopUpClose", "click SelectTeam", "wait 1", "click TeamSelectMethod", "wait 1", "click profile", "wait 1");
                Object.FindObjectOfType<gameControllerNew>().skills(1);
                game.Do("click PracticeButton", "wait 1");
                // The practice challenge canvas shows 25 for this event.
                Assert.Contains("texts \"25\"", game.Show());
                // 6 s for the countdown before running.
                game.Do("click PracticeChallengeoff", "wait 6");
                Run(game, 20);
                game.Do("wait 6");
                Assert.Contains("Stamina Increased!", game.Show());
                // The skill must end at 5.3, to 3 decimal places.
                Assert.Equal(5.3f, GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, 1).skillValue, 3);
                // Practice stores when it was last played under LastPlayedTime_1, the start of the
                // cooldown.
                Assert.NotEqual("", PlayerPrefs.GetString("LastPlayedTime_1", ""));
                // A practice win records no loss against the AI.
                Assert.Equal(0f, GameDirector.instance.AIRecords.AILostValue(1));
            }
        }

        [Fact]
        public void TutorialFreezesAtTheFirstHurdleUntilTheJump()
        {
            using (var game = Hurdles(false))
            {
                // Closes the opening message and waits out the countdown.
                game.Do("click TutorialMassageEnd", "wait 9");
                var hero = GameObject.Find("Hero").GetComponent<hudleHeroNew>();
                // Run taps until the hero pauses at the first hurdle, at most 60.
                for (int i = 0; i < 60 && !hero.gamePause; i++) game.Do("tap right", "wait 0.1");
                Assert.Contains("tap here to jump", game.Show());
                float x = hero.transform.position.x;
                game.Do("wait 1");
                // While paused, the hero does not move.
                Assert.Equal(x, hero.transform.position.x);
                // The jump tap releases the freeze.
                game.Do("tap left", "wait 1");
                Assert.True(hero.transform.position.x > x);
                Run(game, 25);
                game.Do("wait 15");
                // Finishing the tutorial stores 1.
                Assert.Equal(1, PlayerPrefs.GetInt("Hurdle Race"));
                // The race restarts after the tutorial, so its scene line appears twice.
                Assert.Equal(2, game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: Hurdle Race")));
            }
        }

        [Fact]
        public void PauseFreezesTheRaceAndResumeGoesOn()
        {
            using (var game = Hurdles())
            {
                // Pauses half a second after the first run tap.
                game.Do("wait 9", "tap right", "wait 0.5", "click pause");
                var hero = GameObject.Find("Hero").transform;
                float x = hero.position.x;
                game.Do("wait 1");
                Assert.Contains("canvas Pause", game.Show());
                Assert.Equal(x, hero.position.x);
                // After the pause closes, a run tap moves the hero on.
                game.Do("click pauseClose", "tap right", "wait 1");
                Assert.True(hero.position.x > x);
            }
        }

        // An older runner, on its own object at the origin, off the track.
        static T Runner<T>() where T : Component
        {
            // Animator and Rigidbody are added before T, so they already exist when T is attached.
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<Animator>();
            go.AddComponent<Rigidbody>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void HurdlersCoverTheSameGroundAtAnyFrameRate()
        {
            using (var game = Hurdles())
            {
                var one = Runner<hurdleHero>();
                var two = Runner<Hurdle_hero_2>();
                two.progressBar = two.gameObject.AddComponent<UnityEngine.UI.Image>();
                game.Do("wait 9");
                var ai = GameObject.Find("AI1").GetComponent<AIHurdle>();
                // at half the time scale a frame is 1/120 s of game time, as on a device drawing 120 frames a second
                Time.timeScale = 0.5f;
                // Set by hand; two's expected move below is this value times 0.03.
                two.animation_count = 2f;
                // Positions and fall speeds before the short wait.
                float z1 = one.transform.position.z, z2 = two.transform.position.z, x = ai.transform.position.x;
                float v1 = one.GetComponent<Rigidbody>().velocity.y, v2 = two.GetComponent<Rigidbody>().velocity.y;
                game.Do("wait 0.02");
                // The expected moves are fixed amounts, -0.075 and -0.06, so they must hold
                // however many frames the wait takes, within 0.001.
                Assert.Equal(-3f * 0.025f, one.transform.position.z - z1, 0.001f);
                Assert.Equal(-2f * 0.03f, two.transform.position.z - z2, 0.001f);
                // The AI moves max_count_AI times 0.03 in x over the same span.
                Assert.Equal(ai.max_count_AI * 0.03f, ai.transform.position.x - x, 0.001f);
                // one second of game time: 5 g of extra gravity, 6 g as it builds at 60 frames a second, and gravity itself
                game.Do("wait 2");
                // Dividing by Physics.gravity.y, which is negative, turns a downward change into a
                // positive count of g; both runners must land between 6.5 and 7.5.
                Assert.InRange((one.GetComponent<Rigidbody>().velocity.y - v1) / Physics.gravity.y, 6.5f, 7.5f);
                Assert.InRange((two.GetComponent<Rigidbody>().velocity.y - v2) / Physics.gravity.y, 6.5f, 7.5f);
            }
        }

        // The older hurdle scene's countdown (cuby_22manager) ends by starting its runner.
        [Fact]
        public void OldCountdownStartsTheRunner()
        {
            using (var game = Hurdles())
            {
                var cuby = new GameObject("cuby").AddComponent<cubyHurdle_2>();
                cuby.gameObject.AddComponent<Rigidbody>();
                // Disabled so the assertion sees the countdown enable it.
                cuby.enabled = false;
                var countdown = new GameObject("cuby manager").AddComponent<cuby_22manager>();
                // The countdown gets the runner, a hurdle object, a canvas and a text built here.
                countdown.cuby = cuby;
                countdown.hurdle = new GameObject("old hurdle");
                countdown.startCanvas = countdown.gameObject.AddComponent<Canvas>();
                countdown.raceStartText = countdown.gameObject.AddComponent<UnityEngine.UI.Text>();
                // The coroutine is started by hand; five seconds let it finish.
                countdown.StartCoroutine(countdown.raceStart());
                game.Do("wait 5");
                Assert.True(cuby.enabled);
            }
        }
    }
}
