/*
 * Runs one round of a distance event. Start shows the start canvas, turns off the cubyLJ component
 * and sets cuby.color from the champ1 to champ4 preferences. The raceStart coroutine then counts
 * in and turns cubyLJ back on. A call to endingPopup shows the distance, reveals the next button
 * when javelin_throw is 1 and freezes time. The menu, restart, nextButtonPressed and ScoreBoard
 * methods each load another scene.
 */
using UnityEngine;
using System.Collections ;
using UnityEngine.UI ;

public class CubyLJManager : MonoBehaviour {



public Canvas raceEnd;
public Text firstName;
public Text secondName;
public Text thirdName;
public GameObject next ;
public GameObject board ;

public Canvas startCanvas;
public Text raceStartText;
public GameObject line1 ;
public GameObject line2 ;
public GameObject line3 ;
public cubyLJ cuby ;
	// Use this for initialization
	void Start () {
		Debug.Log ("javelin_throw" + PlayerPrefs.GetInt ("javelin_throw"));
		startCanvas.enabled = true ;
		cuby.GetComponent<cubyLJ>().enabled = false ;
		raceStartText.enabled = false ;
		StartCoroutine(raceStart());
		// Time.timeScale carries over between scene loads, so Start resets it to 1 after
		// endingPopup has left it at 0.
		Time.timeScale = 1 ;
	
	// The checks run in order, so the last matching key wins: champ2 and champ4 both at 1 give
	// color 4.
	if(PlayerPrefs.GetInt("champ1") == 1)  {
			cuby.color = 1 ;
			Debug.Log ("button1 called");
		}

		if (PlayerPrefs.GetInt ("champ2") == 1) {
						cuby.color = 2;
				}

		if (PlayerPrefs.GetInt ("champ3") == 1) {
						cuby.color = 3;
				}

		if (PlayerPrefs.GetInt ("champ4") == 1) {
						cuby.color = 4;
				}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void endingPopup (float distance) {
	raceEnd.enabled = true;
	 nextButtonShow();
	
	firstName.text = "Distance is: "+ distance ;
	 
	 // With timeScale at 0, scaled waits and physics stop until a button loads a new scene.
	 Time.timeScale = 0 ;
	}//public void ending popup completed
	
	public void menu () {
	Application.LoadLevel("menu");
	}//public void menu completed
	
	public void restart () {
	Application.LoadLevel ("cuby_3");
	}//public void restart complete
	
	public void nextButtonShow () {
	 Debug.Log("javelin_throw" + PlayerPrefs.GetInt ("javelin_throw"));
		// The next button only appears when javelin_throw is 1; otherwise next and board keep
		// their current state.
		if (PlayerPrefs.GetInt ("javelin_throw") == 1) {
						PlayerPrefs.SetInt ("javelin_throw", 1);
						next.SetActive (true);
						board.SetActive (false);
				}
	}//public void nextButtonShow completed
	public void nextButtonPressed () {
	 Debug.Log("button pressed" + PlayerPrefs.GetInt ("javelin_throw"));
	if (PlayerPrefs.GetInt ("javelin_throw") == 1) {
		PlayerPrefs.SetInt ("javelin_throw",1);
					 Application.LoadLevel("javlin");
					}
	}
	public void ScoreBoard () {
		Debug.Log("javelin_throw" + PlayerPrefs.GetInt ("javelin_throw"));
		// The flag is stored before the menu scene loads, so it is already set when that scene
		// starts.
		PlayerPrefs.SetInt ("gameScoreCard",1);
		Application.LoadLevel ("menu");
		}
	
	/// <summary>
	/// Uses about four seconds of scaled time: two seconds hidden, one second showing the current
	/// text, one second of "GO", then movement is enabled.
	/// </summary>
	public IEnumerator raceStart () {
		cameraFollow.cameraPosition.x = 0f ;
		yield return new WaitForSeconds(2f);
		raceStartText.enabled = true ;
		yield return new WaitForSeconds(1f);
		raceStartText.text = "GO" ;
		yield return new WaitForSeconds(1f);
		raceStartText.enabled = false ;
		startCanvas.enabled = false ;
		cuby.GetComponent<cubyLJ>().enabled = true ;
		
		}
	
	

}
