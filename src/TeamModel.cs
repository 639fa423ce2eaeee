/*
 * Read-only holder for a team's id, name and initial, filled from the matching keys of a JSON
 * object.
 */
using UnityEngine;
using SimpleJSON;

[System.Serializable]
public class TeamModel {

	private int _id;
	private string _name;
	private string _initial;


	public TeamModel(JSONNode obj)
	{
		_id = obj["id"].AsInt;
		_name = obj["name"];
		_initial = obj["initial"];


	}

	public int id { get { return _id; } }
	public string initial { get { return _initial; } }
	public string name { get { return _name; } }
	
}
