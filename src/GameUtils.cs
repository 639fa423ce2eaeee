/*
 * Builds the two save file paths under Unity's persistent data folder: user state and scoreboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUtils
{
    public static string GetUserStateFileName()
    {
        return Application.persistentDataPath + "/userstate.json";
    }

    public static string GetDailyScoreFileName()
    {
        return Application.persistentDataPath + "/scoreboard.json";
    }
}
