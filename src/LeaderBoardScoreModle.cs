/*
 * A serializable record for one leaderboard row: display name, score as text, unit, service rank,
 * and whether the row is the local player's. The constructor sets the strings to empty, the rank
 * to 0 and User to false, which is what a failed load leaves in a row.
 */
using UnityEngine;


[System.Serializable]
public class LeaderBoardScoreModle
    {
  
        string _PlayerName;
        string _PlayerScore;
        string _Unit;
        int _PlayerRank;
        bool _User;
        
    public LeaderBoardScoreModle()
    {
        _PlayerName = string.Empty;
        _PlayerScore = string.Empty;
        _Unit = string.Empty;
        _PlayerRank = 0;
        _User = false;
    }
    public bool User { get { return _User; } set { _User = value; } }
    public string Unit { get { return _Unit; } set { _Unit = value; } }
    public int PlayerRank { get { return _PlayerRank; } set { _PlayerRank = value; } }

    public string playerName { get { return _PlayerName; }set { _PlayerName = value; } }

    public string playerScore { get { return _PlayerScore; } set { _PlayerScore = value; } }





}
