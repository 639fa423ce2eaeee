// The main menu's jobs, played through the host's menu scene.
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Used both to read objects and to check that they are gone, since Selected1 is expected
        /// to come back null.
        /// </summary>
        static GameObject Find(string name) { return Player.Find(name); }

        /// <summary>
        /// Stores as text the DateTime.ToBinary value of a moment that many seconds in the past.
        /// PlayedAgo(0, 7200) marks event 0 as played two hours ago, which is what the practice
        /// lock reads.
        /// </summary>
        static void PlayedAgo(int gameId, double seconds)
        {
            PlayerPrefs.SetString("LastPlayedTime_" + gameId, DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
        }

        [Fact]
        public void TeamIsChosenSavedAndRestored()
        {
            using (var game = new Game().Start())
            {
                // Argentina is clicked, yet confirming still reports that no team is selected, as
                // the popup text shows.
                game.Do("click errorMsgPopUpClose", "click SelectTeam", "click Argentina", "click TeamSelectMethod");
                Assert.Contains("popup: Please Select the team.", game.Output.ToString());

                // Brazil is accepted, and the mode screen names it.
                game.Do("click errorMsgPopUpClose", "click Brazil", "click TeamSelectMethod");
                Assert.Contains("canvas ModeSelect: texts \"Brazil\"", game.Show());
                var director = GameDirector.instance;
                // Raises event 0 by 0.3 and saves, so the restart has to read the value back from
                // storage.
                director.GameStateManager.UpdateGameSkill(0, 0.3f);
                float skill = director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 0).skillValue;
                director.SaveGameState();

                // Restart begins a new session on the saved prefs, so the director is fetched
                // again afterwards.
                game.Restart().Start();
                director = GameDirector.instance;
                Assert.Equal(skill, director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 0).skillValue, 3);
                // The restored team gets three other teams as opponents.
                Assert.DoesNotContain(director.SelectedTeam.id, director.Selected_AI_Id);
                // A distinct count of 3 rules out a repeated opponent.
                Assert.Equal(3, director.Selected_AI_Id.Distinct().Count());
                game.Do("click errorMsgPopUpClose", "click SelectTeam");
                Assert.Equal("Brazil", director.SelectedTeam.name);
                // The team list marks the restored choice as on.
                Assert.Contains("Brazil[on]", game.Show());
            }
        }

        [Fact]
        public void ProfileDrawsSkillBarsPerEvent()
        {
            using (var game = new Game().Start())
            {
                // A skill of 1.5 equals five wins of 0.3, so the bars for event 0 should add up to
                // 5, while event 1, left untouched, stays at 0.
                GameDirector.instance.GameStateManager.UpdateGameSkill(0, 1.5f);
                game.Do("click errorMsgPopUpClose", "click SelectTeam", "click TeamSelectMethod", "click profile");
                // Takes the last active child with the event's name, then sums fillAmount over its
                // active images whose names start with SkillBar.
                Func<string, float> bars = name => Find("SkillBars").transform.Cast<Transform>().Last(t => t.name == name && t.gameObject.activeSelf)
                    .gameObject.GetComponentsInChildren<Image>(false).Where(i => i.name.StartsWith("SkillBar")).Sum(i => i.fillAmount);
                Assert.Equal(5f, bars("Race"), 2);
                Assert.Equal(0f, bars("Hurdle Race"), 2);

                // An event's end screen asks for the profile on return.
                PlayerPrefs.SetInt("Profile_Go", 1);
                // The flag is read at start, which is why the restart is needed.
                game.Restart().Start();
                Assert.Contains("canvas Profile", game.Show());
            }
        }

        [Fact]
        public void EventsArePickedInOrderAndPlayed()
        {
            using (var game = new Game().Start())
            {
                // Playing with nothing picked must only raise the popup.
                game.Do("click errorMsgPopUpClose", "click PlayGame", "click MultiSelect0", "click PlayButton", "click playSelectedGames");
                Assert.Contains("popup: Select atleast one game", game.Output.ToString());

                game.Do("click errorMsgPopUpClose", "click Game1", "wait 0.5");
                // After one pick the order bar reads 0.2.
                Assert.Equal(0.2f, UnityEngine.Object.FindObjectOfType<Buttons_order_Menu>().bar.value, 3);
                game.Do("click Game0", "click Game1", "click Game2");
                // Game2 is refused with the full-version popup, which leaves two picks in click
                // order: 1, then 0.
                Assert.Contains("popup: Wait for the full version to play all athletic games", game.Output.ToString());
                var selection = GameDirector.instance.gameSelectionManager;
                Assert.Equal(new[] { 1, 0 }, selection.selectedGames.Select(g => g.id));

                // Removing slot 0 moves event 0 into it, gives it that event's small button sprite
                // and removes slot 1.
                game.Do("click Selected0");
                Assert.Equal(new[] { 0 }, selection.selectedGames.Select(g => g.id));
                Assert.Equal("NewGameUI/Selection_Screen/small_button/0", Find("Selected0").GetComponent<Image>().overrideSprite.name);
                Assert.Null(Find("Selected1"));

                game.Do("click playSelectedGames");
                // Event 0 loads the Race scene.
                Assert.Equal("Race", Engine.SceneName);
            }
        }

        [Fact]
        public void PracticeHoldsOneEventAndCoolsDownEightHours()
        {
            using (var game = new Game().Start())
            {
                // Two hours to the second: the lock must not open on a whole minute.
                PlayedAgo(0, 7200);
                // Event 1 is 3 s short of eight hours (28797 s), so it opens during the 3 s wait
                // below.
                PlayedAgo(1, 8 * 3600 - 3);
                game.Do("click errorMsgPopUpClose", "click PlayGame", "click MultiSelect2", "click PlayButton", "wait 1");
                Assert.False(Find("Game0").GetComponent<Button>().enabled);
                // Eight hours minus two leaves six, so the timer counts from 05:59:5x.
                Assert.StartsWith("05:59:5", Find("Timer0").GetComponent<Text>().text);
                Assert.False(Find("Game1").GetComponent<Button>().enabled);

                game.Do("wait 3");
                Assert.True(Find("Game1").GetComponent<Button>().enabled);
                // Game0 is still locked, so only Game1 is picked.
                game.Do("click Game0", "click Game1");
                Assert.Equal(new[] { 1 }, GameDirector.instance.gameSelectionManager.selectedGames.Select(g => g.id));
                Assert.True(GameDirector.instance.Practice);
            }
        }

        [Fact]
        public void SkillsPopupPractisesTheLastOpenedEvent()
        {
            using (var game = new Game().Start())
            {
                // An event picked before and left behind does not stand in for it.
                game.Do("click errorMsgPopUpClose", "click PlayGame", "click MultiSelect0", "click PlayButton", "click Game0", "click proclose");
                // skills0 is opened and then skills1, and practice takes the last one opened,
                // event 1, Hurdle Race.
                game.Do("click profile", "click skills0", "click skills1", "click PracticeButton");
                Assert.Equal("Hurdle Race", Engine.SceneName);
                // The earlier pick of event 0 is replaced rather than kept.
                Assert.Equal(new[] { 1 }, GameDirector.instance.gameSelectionManager.selectedGames.Select(g => g.id));
                Assert.True(GameDirector.instance.Practice);
            }
        }

        [Fact]
        public void ACardSwipeStillWorksAfterTheScrollIsShownAgain()
        {
            using (var game = new Game().StartIn("menu"))
            {
                // Builds a bare scroll with two slots 5 units apart on x and three cards.
                var scroll = Build.Add<gameSelectionScroll>("Scroll");
                scroll.positions = new[] { Build.Obj("Slot0"), Build.Obj("Slot1") };
                scroll.positions[1].transform.position = new Vector3(5f, 0f, 0f);
                scroll.gameCards = new[] { Build.Obj("Card0"), Build.Obj("Card1"), Build.Obj("Card2") };
                scroll.gameObject.AddComponent<gameSelectionScrollInputHandler>();
                game.Do("wait 0.1");
                // Hiding and showing the object runs OnDisable and OnEnable, and the swipe must
                // still work after both.
                scroll.gameObject.SetActive(false);
                scroll.gameObject.SetActive(true);
                game.Do("swipe left", "wait 1");
                // After one left swipe, card 2 stands at slot 1's x of 5.
                Assert.Equal(5f, scroll.gameCards[2].transform.position.x, 2);
            }
        }

        [Fact]
        public void AShortDragOnAToggleTurnsItOnOnce()
        {
            using (var game = new Game().StartIn("menu"))
            {
                var toggle = Build.Add<Toggle>("Card");
                int fired = 0;
                toggle.onValueChanged.AddListener(on => fired++);
                // The press target and the selection both point at the toggle.
                var data = new PointerEventData(EventSystem.current) { pointerPressRaycast = new RaycastResult { gameObject = toggle.gameObject } };
                data.selectedObject = toggle.gameObject;
                var drag = toggle.gameObject.AddComponent<CustomClickHandlerInScrollArea>();
                // A begin and an end with no movement in between make the short drag.
                drag.OnBeginDrag(data);
                drag.OnEndDrag(data);
                Assert.True(toggle.isOn);
                // Exactly one change event, so the toggle was switched only once.
                Assert.Equal(1, fired);
            }
        }

        [Fact]
        public void MuteIsSavedAndRestored()
        {
            using (var game = new Game().Start())
            {
                // Muting writes 1 to the "mute" pref and pauses the AudioListener.
                game.Do("click errorMsgPopUpClose", "click Setting", "click muteSound");
                Assert.Equal(1, PlayerPrefs.GetInt("mute"));
                Assert.True(AudioListener.pause);

                // After the restart the pause returns from the saved pref, and the director and
                // the button both report mute.
                game.Restart().Start();
                Assert.True(AudioListener.pause);
                Assert.True(GameDirector.instance.ReturnMuteBool());
                Assert.Contains("muteSound[on]", game.Do("click errorMsgPopUpClose", "click Setting").Show());
            }
        }

        [Fact]
        public void SettingsSlideBackKeyAndExit()
        {
            using (var game = new Game().Start())
            {
                game.Do("click errorMsgPopUpClose", "click Setting");
                var mute = Find("muteSound").transform;
                // The panel slides up: y is 60 at once, between 61 and 159 after 0.2 s, and 160
                // after 0.7 s.
                Assert.Equal(60f, mute.position.y, 0);
                game.Do("wait 0.2");
                Assert.InRange(mute.position.y, 61f, 159f);
                game.Do("wait 0.5");
                Assert.Equal(160f, mute.position.y, 0);
                // A second click hides the panel, and it keeps y 160 rather than sliding back.
                game.Do("click Setting", "wait 1");
                Assert.False(mute.gameObject.activeSelf);
                Assert.Equal(160f, mute.position.y, 0);

                // Escape from game select returns to the main menu, and a second Escape from there
                // opens the exit prompt.
                game.Do("click PlayGame", "key Escape");
                Assert.Contains("canvas MainMenu", game.Show());
                game.Do("key Escape");
                Assert.Contains("canvas Exit", game.Show());
                game.Do("click quit");
                // The quit shows up in the game output as "quit: Application.Quit".
                Assert.Contains("quit: Application.Quit", game.Output.ToString());
            }
        }
    }
}
