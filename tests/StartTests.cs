/*
 * Checks start-up and skill limits: the splash screen must finish both loading steps and show the
 * main menu with GameDirector's data model loaded, and a team's per-event skill must stay between
 * ReturnMinSpeed and ReturnMaxSpeed however far it is pushed.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashLoadsBothStepsAndShowsTheMainMenu()
        {
            using (var game = new Game())
            {
                game.Player.Start();
                var loading = Object.FindObjectOfType<LoadingViewController>();
                game.Player.Wait(3);
                // Progress must reach 1 within three seconds of the splash starting.
                Assert.Equal(1f, loading.progress);
                Assert.Equal("menu", Engine.SceneName);
                Assert.NotNull(GameDirector.instance.dataModel);
                Assert.Contains("canvas MainMenu", game.Show());
            }
        }

        [Fact]
        public void SkillStaysWithinTheRange()
        {
            using (var game = new Game().Start())
            {
                var director = GameDirector.instance;
                director.SelectedTeam = director.dataModel.teams[0];
                var skill = director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 1);
                // A fresh team's skill for event 1 starts at the minimum speed.
                Assert.Equal(director.ReturnMinSpeed(), skill.skillValue);
                // Twelve steps of 0.3 add 3.6, which is enough to reach the maximum, so the value
                // must clamp there.
                for (int i = 0; i < 12; i++) director.GameStateManager.UpdateGameSkill(1, 0.3f);
                Assert.Equal(director.ReturnMaxSpeed(), director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 1).skillValue);
                // A single drop of 20 must clamp at the minimum instead of going below it.
                director.GameStateManager.UpdateGameSkill(1, -20f);
                Assert.Equal(director.ReturnMinSpeed(), director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 1).skillValue);
            }
        }
    }
}
