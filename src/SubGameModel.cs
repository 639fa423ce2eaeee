/*
 * Read-only holder for a sub-game's id, name and scene name, filled from the matching keys of a
 * JSON object.
 */
using UnityEngine;
using SimpleJSON;

[System.Serializable]
public class SubGameModel {

	private int _id;
	private string _name;
	private string _sceneName;

	public SubGameModel(JSONNode obj)
	{
		_id = obj["id"].AsInt;
		_name = obj["name"];
		_sceneName = obj["sceneName"];


	}

	public int id { get { return _id; } }
	public string name { get { return _name; } }
	public string sceneName { get { return _sceneName; } }
	
}
