using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// For displying timming of Game
/// </summary>
public class Timer : MonoBehaviour {

    public int GameId;
    string[] TimeFromServer;
    string texttime;
    float guitime;
    int restsec;
    /// <summary>
    /// locl variables
    /// </summary>
    private int hour, min, sec, countsec, countmin, counthour;

    private bool Timercomplete = false; //control finish means the time is over

    public bool inGame;
   /// <summary>
   /// Calling time method to convert time into seconds 
   /// </summary>
    void Start()
    {
        // The server difference is expected in the form "h/m/s". A part that is not an integer
        // makes int.Parse throw here.
        TimeFromServer = GameDirector.instance.ServerTimer.DateDiffrence(GameDirector.instance.ServerTimer.GetTime(GameId)).Split('/');
        counthour = int.Parse(TimeFromServer[0]);
        countmin = int.Parse(TimeFromServer[1]);
        countsec = int.Parse(TimeFromServer[2]);
        TimeStart(counthour, countmin, countsec);
    }
    // for time covertion into seconds
    public void TimeStart(int counthours, int countmins, int countseconds)
    {
        counthour = counthours;
        countmin = countmins;
        countsec = countseconds;
        // Everything is stored as a single count of seconds, so 1/30/15 becomes 5415.
        countsec = countsec + countmin * 60 + counthour * 3600; //conversion
    }
    /// <summary>
    /// Count downward time
    /// </summary>
    void Update()
    {
        // guitime adds up real elapsed seconds, and the label updates until the whole seconds
        // reach the target.
        if (countsec > (int)guitime)
        {
            guitime += Time.deltaTime; //with guitime we substract the time that passed since the beggining
            restsec = countsec - (int)guitime;
            sec = restsec % 60;//Calculate the seconds
            min = (restsec / 60) % 60;//Calculate the minutes
            hour = restsec / 3600;//Calculate the hours
            // Hours are not wrapped at 24, so 90000 seconds left displays as 25:00:00.
            texttime = string.Format("{00:00}:{01:00}:{02:00}", hour, min, sec) ;
            GetComponent<Text>().text = texttime ;//Update the label value
        }
        else if (!Timercomplete) //triggers this just one time
        {
            Timercomplete = true;
            // When the countdown runs out outside a race, the parent button is enabled.
            if (!inGame)
            {
                GetComponentInParent<Button>().enabled = true; //Enable the  hover expand button
            }
        }
    }
}
