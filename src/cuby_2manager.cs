/*
 * Manages the hurdle race scene. On load it resumes time and sets the player's colour from the
 * PlayerPrefs champion flags. When it is called at the finish, it fills in and shows the results
 * canvas and pauses the game. The "javelin_throw" preference decides whether the next-event button
 * appears and whether pressing it loads "cuby_3". The remaining methods load the menu or reload
 * this scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class cuby_2manager : MonoBehaviour {

    public Canvas raceEnd;
    public Text firstName;
    public Text secondName;
    public Text thirdName;
    public GameObject next;
    public GameObject board;
    public cubyhurdle cuby;

    // Use this for initialization
    void Start () {
        // Time.timeScale is a global that survives scene loads, and endingPopup sets it to 0, so a
        // restarted race would start frozen without this line.
        Time.timeScale = 1;
        // GetInt returns 0 for a missing key. Later checks override earlier ones, so champ4 wins
        // if several flags are 1. If no flag is set, the colour keeps its Inspector value.
        if (PlayerPrefs.GetInt("champ1") == 1)
        {
            cuby.color = 1;
        }
        if (PlayerPrefs.GetInt("champ2") == 1)
        {
            cuby.color = 2;
        }
        if (PlayerPrefs.GetInt("champ3") == 1)
        {
            cuby.color = 3;
        }
        if (PlayerPrefs.GetInt("champ4") == 1)
        {
            cuby.color = 4;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The name comes from the collider that entered the finish trigger (endRace passes
    /// other.name). Second and third place are always shown as "computer".
    /// </summary>
    public void endingPopup(string name)
    {
        raceEnd.enabled = true;
        nextButtonShow();
        firstName.text = "1: "+ name;
        secondName.text = "2: computer";
        thirdName.text = "3: computer";
        Time.timeScale = 0;
    }

    public void menu()
    {
        Application.LoadLevel("menu");
    }

    public void restart()
    {
        Application.LoadLevel("cuby_2");
    }
    public void nextButtonShow()
    {
        // The next button replaces the board only while the flag is exactly 1. Writing 1 back
        // leaves the value unchanged.
        if (PlayerPrefs.GetInt("javelin_throw") == 1)
        {
            PlayerPrefs.SetInt("javelin_throw", 1);
            next.SetActive(true);
            board.SetActive(false);
        }
    }
    public void nextButtonPressed()
    {
        Debug.Log("button pressed" + PlayerPrefs.GetInt("110m_hurdle_race"));
        if (PlayerPrefs.GetInt("javelin_throw") == 1)
        {
            // Moving the flag to 3 means the next button will not show again on a later finish in
            // this scene.
            PlayerPrefs.SetInt("javelin_throw", 3);
            Application.LoadLevel("cuby_3");
        }
    }
    public void ScoreBoard()
    {
        // Sets the "gameScoreCard" flag to 1 before returning to the menu.
        PlayerPrefs.SetInt("gameScoreCard", 1);
        Application.LoadLevel("menu");
    }
}
