using System.IO;
using System.Linq;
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
                Assert.Equal(1f, loading.progress);
                Assert.Equal("menu", Engine.SceneName);
                Assert.NotNull(GameDirector.instance.dataModel);
                Assert.Contains("canvas MainMenu", game.Show());
            }
        }

        [Fact]
        public void SavedTeamAndSkillComeBackAtTheNextStart()
        {
            using (var game = new Game().Start())
            {
                var director = GameDirector.instance;
                director.SelectedTeam = director.dataModel.teams[3];
                director.GameStateManager.UpdateGameSkill(0, 0.3f);
                float skill = director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 0).skillValue;
                director.SaveGameState();

                game.Restart().Start();
                director = GameDirector.instance;
                Assert.Equal(game.Output.ToString().Split('\n').Count(l => l.StartsWith("scene: menu")), 2);
                Assert.Equal(director.dataModel.teams[3].id, director.SelectedTeam.id);
                Assert.Equal(skill, director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 0).skillValue, 3);
                Assert.DoesNotContain(director.SelectedTeam.id, director.Selected_AI_Id);
                Assert.Equal(3, director.Selected_AI_Id.Distinct().Count());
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
                Assert.Equal(director.ReturnMinSpeed(), skill.skillValue);
                for (int i = 0; i < 12; i++) director.GameStateManager.UpdateGameSkill(1, 0.3f);
                Assert.Equal(director.ReturnMaxSpeed(), director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 1).skillValue);
                director.GameStateManager.UpdateGameSkill(1, -20f);
                Assert.Equal(director.ReturnMinSpeed(), director.GameStateManager.GetGameSkill(director.SelectedTeam.id, 1).skillValue);
            }
        }

        [Fact]
        public void SelectionQueueKeepsOrderWithoutDuplicates()
        {
            using (var game = new Game().Start())
            {
                var games = GameDirector.instance.dataModel.games;
                var selection = new GameSelectionManager();
                selection.RegisterGame(games[1]);
                selection.RegisterGame(games[0]);
                selection.RegisterGame(games[1]);
                Assert.Equal(new[] { 1, 0 }, selection.selectedGames.Select(g => g.id));
                Assert.Equal(1, selection.GetNextGame().id);
                selection.MarkGameAsCompleted();
                Assert.Equal(0, selection.GetNextGame().id);
                selection.MarkGameAsCompleted();
                Assert.Null(selection.GetNextGame());
                selection.UnregisterGame(games[1]);
                selection.SelectListReset();
                Assert.Empty(selection.selectedGames);
                Assert.Equal(0, selection.currentIndex);
            }
        }
    }
}
