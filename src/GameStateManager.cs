/*
 * Keeps a skill value for each team and game, and saves and loads it as SimpleJSON together with
 * the selected team held on GameDirector. The JSON constructor sets
 * GameDirector.instance.SelectedTeam as a side effect, then rebuilds the team list. GetGameSkill
 * finds or creates team and game entries, so lookups can add to the saved state. UpdateGameSkill
 * works on the selected team and keeps the value between the game's default and max. ToJsonClass
 * writes the same two keys the constructor reads.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GameStateManager
{
    /// <summary>
    /// GetGameSkill adds a team only when no entry with that id is found, and lookups use the first
    /// match.
    /// </summary>
    private List<TeamSkillModel> teamSkillModels;

    public GameStateManager()
    {
        teamSkillModels = new List<TeamSkillModel>();
    }

    public GameStateManager(JSONNode node)
    {
        // Without this key the selection is set to null, so loading always replaces any earlier
        // selection.
        if (node["currentTeamId"] != null)
        {
            int id = node["currentTeamId"].AsInt;
            TeamModel selectedTeam = GameDirector.instance.dataModel.GetTeam(id);
            GameDirector.instance.SelectedTeam = selectedTeam;
        }
        else
        {
            GameDirector.instance.SelectedTeam = null;
        }

        // The teamSkills key is read with no null check, and each element is given to
        // TeamSkillModel as an object.
        JSONArray jsonTeamSkillModels = node["teamSkills"].AsArray;
        teamSkillModels = new List<TeamSkillModel>();
        for (int i = 0; i < jsonTeamSkillModels.Count; i++)
        {
            JSONNode jsonTeamSkillModel = jsonTeamSkillModels[i].AsObject;
            teamSkillModels.Add(new TeamSkillModel(jsonTeamSkillModel));
        }
    }

    /// <summary>
    /// Returns the matching game skill model for the given team.
    /// If it doesn't exist yet then create a fresh skill
    /// </summary>
    public GameSkillModel GetGameSkill(int teamId, int gameId)
    {
        // Find the team
        TeamSkillModel teamModel = null;
        GameSkillModel gameModel = null;

        foreach (TeamSkillModel findTeamModel in teamSkillModels)
        {
            if (findTeamModel.teamId == teamId)
            {
                teamModel = findTeamModel;
                break;
            }
        }

        // Asking about an unknown team stores an empty entry, which ToJsonClass will then save.
        if (teamModel == null)
        {
            teamModel = new TeamSkillModel(teamId);
            teamSkillModels.Add(teamModel);
        }

        // Now find the game
        foreach (GameSkillModel findGameModel in teamModel.gameSkillModels)
        {
            if (findGameModel.gameId == gameId)
            {
                gameModel = findGameModel;
                break;
            }
        }

        if (gameModel == null)
        {
            // A new game entry starts at the game's defaultValue, which UpdateGameSkill also uses
            // as the lower bound.
            gameModel = new GameSkillModel(gameId, GameDirector.instance.dataModel.GetGame(gameId).defaultValue);
            teamModel.gameSkillModels.Add(gameModel);
        }

        return gameModel;
    }

    /// <summary>
    /// Internal state.. returns JSON JSONClass which we can then save to disk. Call JSONClass.ToString() to 
    /// get the datastream
    /// </summary>
    public JSONClass ToJsonClass()
    {
        JSONClass json = new JSONClass();

        // Create array of skills
        JSONArray teamSkills = new JSONArray();

        foreach (TeamSkillModel teamSkillModel in teamSkillModels)
        {
            teamSkills.Add(teamSkillModel.ToJsonClass());
        }

        json.Add("teamSkills", teamSkills);

        // With no selected team the key is left out, and loading this JSON then sets the selection
        // to null.
        if (GameDirector.instance.SelectedTeam != null)
        {
            json["currentTeamId"].AsInt = GameDirector.instance.SelectedTeam.id;
        }

        return json;
    }

    public void UpdateGameSkill(int gameId, float deltaIncrease)
    {
        // A team must be selected first, since SelectedTeam is used here without a null check.
        int teamId = GameDirector.instance.SelectedTeam.id;
        GameSkillModel gameSkillModel = GetGameSkill(teamId, gameId);

        float newSkillValue = gameSkillModel.skillValue + deltaIncrease;

        // Get the limits
        float minSkill = GameDirector.instance.dataModel.GetGame(gameId).defaultValue;
        float maxSkill = GameDirector.instance.dataModel.GetGame(gameId).maxValue;

        // For example, a skill of 4 with a delta of 3, a default of 1 and a max of 5 gives 7,
        // clamped to 5. A negative delta cannot take the value below the default.
        gameSkillModel.skillValue = Mathf.Clamp(newSkillValue, minSkill, maxSkill);

    }
}
