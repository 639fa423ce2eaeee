/*
 * Keeps running AI win and loss totals per game, stored by game id in two arrays sized from the
 * director's games list.
 */
using UnityEngine;

public class AIRecords
{
    /// <summary>
    /// The size is read when the object is built, so an id at or beyond that count throws.
    /// </summary>
    int[] Win = new int[GameDirector.instance.dataModel.games.Count];
    int[] Lost = new int[GameDirector.instance.dataModel.games.Count];
    public AIRecords()
    {
        for(int i=0;i<GameDirector.instance.dataModel.games.Count;i++)
        {
            Win[i] = 0;
            Lost[i] = 0;
        }
    }
   public void AILostHistory(int game_Id,int lost)
    {
        Lost[game_Id] += lost ;
    }
    public void AIWinHistory(int game_Id, int win)
    {
        Win[game_Id] += win;
    }
    public void AIWinReset(int game_Id)
    {
        Win[game_Id] = 0;
    }
    public void AILostReset(int game_Id)
    {
        Lost[game_Id] = 0;
    }
  public  int AIWinValue(int game_Id)
    {
        return Win[game_Id];
    }
    public int AILostValue(int game_Id)
    {
        return Lost[game_Id];
    }

}
