using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// One event of the built-in data: its id, name, scenes ("subgames") and the practice challenge
/// of each skill level ("practice").
/// </summary>
[System.Serializable]
public class GameModel
{
    private int _id;
    private string _name;
    private List<SubGameModel> _subgames;
    private List<practiceGameModel> _practiceGame;

    public GameModel(JSONNode obj)
    {
        _id = obj["id"].AsInt;
        _name = obj["name"];

        _subgames = new List<SubGameModel>();
        foreach (JSONNode subgame in obj["subgames"].AsArray)
        {
            _subgames.Add(new SubGameModel(subgame));
        }

        // Indexed by practice level 0 to 10.
        _practiceGame = new List<practiceGameModel>();
        foreach (JSONNode practice in obj["practice"].AsArray)
        {
            _practiceGame.Add(new practiceGameModel(practice));
        }
    }

    public int id { get { return _id; } }
    public string name { get { return _name; } }
    public List<SubGameModel> subgames { get { return _subgames; } }
    public List<practiceGameModel> practiceGame { get { return _practiceGame; } }

    // The data holds no skill bounds; every event uses the director's range, which also draws the
    // skill bars and picks the practice level.
    public float defaultValue { get { return GameDirector.MinSkill; } }
    public float maxValue { get { return GameDirector.MaxSkill; } }
}
