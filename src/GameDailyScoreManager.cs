/*
 * Holds seven daily leaderboard entries, read from and written to a JSON object whose "Games"
 * member maps slot keys to four-element arrays. The JSON constructor fills each slot through
 * DailyScoreData, while ToJsonClass serializes the entries in LeaderBoard.DailyScore and adds a
 * "Date" from GameDirector's server time.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class GameDailyScoreManager 
{

	private LeaderBoardScoreModle[] DailyScore;

	public GameDailyScoreManager()
	{
		DailyScore = new LeaderBoardScoreModle[7];
	}
	public GameDailyScoreManager(JSONNode node)
	{
		Debug.Log("Node count is "+node["Games"].Count);
		DailyScore = new LeaderBoardScoreModle[7];
		// Keys are read as "0" to "6", one per slot; a slot the writer left out (null) stays null.
		for (int i = 0; i < DailyScore.Length; i++)
		{
			if (node["Games"][i.ToString()] == null)
			{
				continue;
			}
			JSONArray entry = node["Games"][i.ToString()].AsArray;
			DailyScore[i] = DailyScoreData(entry);
		}
	}
	/// <summary>
	/// Expects the entry ordered as name, score, rank, unit. The rank must parse as an int or
	/// int.Parse throws, so "3" gives PlayerRank 3.
	/// </summary>
	public LeaderBoardScoreModle DailyScoreData(JSONArray entry)
	{
		LeaderBoardScoreModle score = new LeaderBoardScoreModle();
		string name = entry[0];
		string playerScore = entry[1];
		string rank = entry[2];
		string unit = entry[3];
		score.playerName = name;
		score.playerScore = playerScore;
		score.PlayerRank = int.Parse(rank);
		score.Unit = unit;
		return score;
	}

	public JSONClass ToJsonClass()
	{
		JSONClass node = new JSONClass();
		JSONClass games = new JSONClass ();
		node.Add ("Games",games);
		// Null slots are skipped, so the output keys can have gaps, for example only "0" and "4".
		for (int i = 0; i < LeaderBoard.DailyScore.Length; i++) {
			if (LeaderBoard.DailyScore [i] != null) {
				games.Add (i.ToString(), NodeReturn (i));
			}
		}

		node.Add("Date",new JSONData(GameDirector.instance.GetServerTime()));
		Debug.Log (node);
		return node;

	}
	/// <summary>
	/// The element order here must match the order DailyScoreData reads back.
	/// </summary>
	JSONArray NodeReturn(int i)
	{
		JSONArray array = new JSONArray();
		array.Add (new JSONData(LeaderBoard.DailyScore[i].playerName));
		array.Add (new JSONData(LeaderBoard.DailyScore[i].playerScore));
		array.Add (new JSONData(LeaderBoard.DailyScore[i].PlayerRank));
		array.Add (new JSONData(LeaderBoard.DailyScore[i].Unit));
		return array;
	}

}
