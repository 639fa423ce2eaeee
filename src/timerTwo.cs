/*
 * Shows elapsed time as mm:ss while startTime is set, counting up from an offset of countmin
 * minutes plus countsec seconds.
 */
using UnityEngine;

public class timerTwo : MonoBehaviour {

	string texttime;

	public UnityEngine.UI.Text timeText;
	public int countmin;
	public int countsec;
	int restsec;

	public float guitime;
	
	int min;
	int sec;

	public bool startTime;
	public bool TimeStopPlayer;

	// Use this for initialization
	void Awake()
	{
		// Folds the minutes into seconds once, so 1 min 30 s becomes 90.
		countsec = countsec + (countmin * 60);
	}

	void Update () {

		if (startTime)
		{
			guitime = guitime + Time.deltaTime;
			restsec = countsec + (int)guitime;
		}

		sec = restsec % 60;
		min = restsec / 60 % 60;
		texttime = string.Format("{00:00}:{01:00}",min, sec);

		if (!TimeStopPlayer)
			timeText.text = texttime.ToString();
	}
}
