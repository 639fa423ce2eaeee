/*
 * Holds one team's id and its list of per-game skill models, read from and written back to a JSON
 * object with "id" and "gameSkills" keys.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class TeamSkillModel
{	
	public int teamId;
	
	public List<GameSkillModel> gameSkillModels;
	
	public TeamSkillModel()
	{
		gameSkillModels = new List<GameSkillModel>();
	}
	
	public TeamSkillModel(int teamId)
	{
		this.teamId = teamId;
		
		gameSkillModels = new List<GameSkillModel>();
	}
	
	public TeamSkillModel(JSONNode teamModelJSON)
	{
		// A null node gives teamId 0 and an empty list, so no constructor leaves gameSkillModels
		// null.
		if (teamModelJSON == null)
		{
			gameSkillModels = new List<GameSkillModel>();
			
			return;
		}
		
		teamId = teamModelJSON["id"].AsInt;
		
		JSONArray gameArrayJSON = teamModelJSON["gameSkills"].AsArray;
		
		gameSkillModels = new List<GameSkillModel>();
		
		for (int i = 0; i < gameArrayJSON.Count; i++) {
			JSONNode tempGameNode = gameArrayJSON[i].AsObject;
			
			gameSkillModels.Add(new GameSkillModel(tempGameNode));
			
		}
		
	}
	
	public JSONClass ToJsonClass()
	{
		JSONClass node = new JSONClass();
		
		node["id"].AsInt = teamId;
		
		JSONArray gameNodeArray = new JSONArray();
		
		foreach (GameSkillModel gameModel in gameSkillModels)
		{
			gameNodeArray.Add(gameModel.ToJsonClass());
		}
		
		// Uses the same key names the JSON constructor reads, so this output can be passed back
		// into it.
		node.Add("gameSkills", gameNodeArray);
		
		return node;
		
	}
}
