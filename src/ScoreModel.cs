/*
 * Holds one player's result for one game: ids, name, score and flag position. All are set once in
 * the constructor and exposed through read-only properties, so an instance cannot change after it
 * is built.
 */
using System;

[System.Serializable]
public class ScoreModel 
{
    private int _GameId;
    private int _PlayerId;
    private string _PlayerName;
    private double _PlayerScore;
    private float _FlagPosition;
    /// <summary>
    /// The constructor is the only place the private fields get their values, and nothing checks
    /// the values it is given.
    /// </summary>
    public ScoreModel(int gameId,int playerId,string pName,double pScores,float fPositions)
    {
        _GameId=gameId;
        _PlayerId=playerId;
        _PlayerName=pName;
        _PlayerScore=pScores;
        _FlagPosition=fPositions;
    }

    public int GameId{
        get{
            return _GameId;
        }
    }

    public float FlagPosition
    {
        get{
            return _FlagPosition;
        }
    }

    public int PlayerId{
        get{
            return _PlayerId;
        }
    }

    public string PlayerName{
        get{
            return _PlayerName;
        }
    }
    //If Used In JSON. always define with variable naming convention as used in json.
    public double PlayerScore{
        get{
            return _PlayerScore;
        }
    }
}
