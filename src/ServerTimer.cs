using System;
using UnityEngine;

/// <summary>
/// Stores a per-game last-played time and reports what is left of an eight-hour wait.
/// </summary>
public class ServerTimer
{
    public static DateTime oldDate;
    private string data;
    public static int counthour;
    public static int countmin;
    public static int countsec;
    private string texttime;
    private int restsec;
    private float guitime;
    private int hour, min, sec;
    
    public bool servercheck;
    public bool day_seq;
    public GameObject popup;

    void Start()
    {
        hour = 8;
        min = 0;
        sec = 0;
    }

    public void TestFunction()
    {
        Debug.Log("Code is working");
    }
    public void SaveTime(int gameId) //save current time for present game as PlayerPrefs
    {


        DateTime currDate = System.DateTime.Now;

        // ToBinary keeps the DateTime kind, so FromBinary in GetTime restores the same value.
        PlayerPrefs.SetString("LastPlayedTime_" + gameId, currDate.ToBinary().ToString());

    }
    public DateTime GetTime(int gameId)
    {

        // The "00" default marks a game never saved; returning now gives DateDiffrence a gap
        // under a second, which reads as a finished wait.
        if (PlayerPrefs.GetString("LastPlayedTime_" + gameId, "00") == "00")
        {
            return System.DateTime.Now;

        }
        else
        {
            long savedTime = Convert.ToInt64(PlayerPrefs.GetString("LastPlayedTime_" + gameId));
            return DateTime.FromBinary(savedTime);
        }



    }
    public string DateDiffrence(DateTime LastPlayedDate)
    {

        DateTime currDate = System.DateTime.Now;

        TimeSpan difference = currDate.Subtract(LastPlayedDate);

        // A gap of a day or more, of eight hours or more, or under a second (a game never
        // saved), reads as a finished wait.
        if (difference.Days >= 1)
        {

            return "00/00/00";
        }
        else if(difference.Hours >= 8)
        {
            return "00/00/00";
        }
        else if (difference.TotalSeconds >= 1)
        {
            // What is left of the 8 hours: after 2h10m5s this gives "5/49/55".
            counthour = 7 - difference.Hours;
            countmin = 59 - difference.Minutes;
            countsec = 60 - difference.Seconds;
            Debug.Log("count hours is " + counthour);
            return "" + counthour + "/" + countmin + "/" + countsec;

        }
        else
        {

            return "00/00/00";
        }

    }

}
