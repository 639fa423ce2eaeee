/*
 * Runs the hurdle-race scene around the player cube cuby. Start resets the time scale and picks
 * the player's colour from the champ flags. Update then lays out hurdles at random gaps until
 * their x passes 122.2084. raceStart counts down and enables the cube, while endingPopup disables
 * it, fills the result texts and freezes time. The buttons reload this scene, return to the menu,
 * ask the menu to open the score card, or move on to cuby_3 when the javelin flag is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class cuby_22manager : MonoBehaviour 
{
	/// <summary>
	/// The x of the last hurdle drawn, starting from 0; spawning stops once it passes the finish
	/// limit.
	/// </summary>
	private float nextPosition;
	public Canvas raceEnd;
	public Text firstName;
	public Text secondName;
	public Text thirdName;
	public GameObject next;
	public GameObject board;
	public Canvas startCanvas;
	public Text raceStartText;
	public GameObject hurdle;
	public cubyHurdle_2 cuby;
	public Vector3 hurdlePosition = new Vector3(14.86f, 0.3f, -3.52f);
		
	// Use this for initialization
	void Start () 
	{
		// endingPopup leaves time frozen at 0, and a level load does not undo that.
		Time.timeScale = 1f;
		// The flags are checked in turn, so if several were 1 the highest number would win.
		if (PlayerPrefs.GetInt ("champ1") == 1) 
		{
			cuby.color = 1;
			Debug.Log("button1 called");
		}
		if (PlayerPrefs.GetInt ("champ2") == 1) 
		{
			cuby.color = 2;
		}
		if (PlayerPrefs.GetInt ("champ3") == 1) 
		{
			cuby.color = 3;
		}
		if (PlayerPrefs.GetInt ("champ4") == 1) 
		{
			cuby.color = 4;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// At most one hurdle is placed per frame, so the whole row appears over the first frames.
		if (nextPosition <= 122.2084f) 
		{
			hurdle_draw();
		}
	}
	
	public void endingPopup(string name , string name2 , string name3)
	{
		cuby.GetComponent<cubyHurdle_2> ().enabled = false;
		this.raceEnd.enabled = true;
		nextButtonShow ();
		firstName.text = "1: " + name;
		// An empty name is replaced by a computer placeholder.
		if (name2 == string.Empty) 
		{
			secondName.text = "2: comp 1";
		} 
		else 
		{
			secondName.text = "2: " + name2;
		}
		if (name3 == string.Empty) 
		{
			thirdName.text = "3: comp 2";
		} 
		else 
		{
			thirdName.text = "3: " + name3;		
		}
		// Stops physics and scaled-time waits until a scene's Start sets the time scale to 1
		// again.
		Time.timeScale = 0f;
	}
	
	public void menu()
	{
		Application.LoadLevel ("menu");
	}
	
	public void restart()
	{
		Application.LoadLevel ("cuby_2_2");
	}

	public void nextButtonShow()
	{
		Debug.Log("110 hurdl race" + PlayerPrefs.GetInt("110m_hurdle_race"));		
		Debug.Log("1javelin_throw" + PlayerPrefs.GetInt("javelin_throw"));		
		// Leaves the flag at 1 so nextButtonPressed still finds it; the board is hidden to make
		// room for next.
		if (PlayerPrefs.GetInt ("javelin_throw") == 1) 
		{
			PlayerPrefs.SetInt ("javelin_throw",1);
			next.SetActive (true);
			board.SetActive(false);
		}
	}
	
	public void nextButtonPressed()
	{
		Debug.Log ("button pressed" + PlayerPrefs.GetInt ("110m_hurdle_race"));
		if (PlayerPrefs.GetInt ("javelin_throw") == 1) {
			Application.LoadLevel ("cuby_3");
		}
	}
	public void ScoreBoard()
	{
		// Makes gameController open the score card when the menu starts.
		PlayerPrefs.SetInt ("gameScoreCard", 1);
		Application.LoadLevel ("menu");
	}
	public IEnumerator raceStart()
	{
		// An iterator, so it runs only when handed to StartCoroutine; the countdown takes 4
		// seconds of scaled time.
		cameraFollow.cameraPosition.x = 0f;
		yield return new WaitForSeconds (2f);
		raceStartText.enabled = true;
		yield return new WaitForSeconds (1f);
		raceStartText.text = "GO";
		yield return new WaitForSeconds (1f);
		raceStartText.enabled = false;
		startCanvas.enabled = false;
		// The player cube moves and reads input only from here on.
		cuby.enabled = true;
	}
	private void hurdle_draw()
	{
		float delta = Random.Range(5f, 13f);
		nextPosition = nextPosition + delta;
		// Example: from 118 a gap of 6 gives 124, so no hurdle is placed and Update stops calling
		// this method.
		if (nextPosition <= 122.2084f) {
			Debug.Log ("hurdle is intentiated at " + nextPosition);
			hurdlePosition = new Vector3 (nextPosition, 0.3f, -3.52f);
			Instantiate (hurdle, hurdlePosition, Quaternion.identity);
		}
	}
}
