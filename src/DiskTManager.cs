/*
 * Runs a throw scene's start countdown and its end screens. Start shows the start canvas and
 * launches raceStart, which hands control to cubyDiskT after four seconds. Update switches that
 * control off whenever cuby.jump is false. endingPopup shows the result and pauses time until a
 * menu, restart, next or score board button loads another scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DiskTManager : MonoBehaviour
{

    public Canvas raceEnd;

    public Text firstName;

    public GameObject next;
    public GameObject board;

    public Canvas startCanvas;
    public Text raceStartText;
    public cubyDiskT cuby;

    public GameObject javi;

    public Canvas faul;



    void Start()
    {

        startCanvas.enabled = true;
        cuby.GetComponent<cubyDiskT>().enabled = false;
        raceStartText.enabled = false;
        StartCoroutine(raceStart());
        Time.timeScale = 1;
        // The flags are checked in order and later matches override earlier ones, so champ1 and
        // champ3 both set to 1 leave color 3.
        if (PlayerPrefs.GetInt("champ1") == 1)
        {
            cuby.color = 1;
            Debug.Log("button1 called");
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
    void Update()
    {
        if (!cuby.jump)
        {
            cuby.GetComponent<cubyDiskT>().enabled = false;
        }
    }


    public void endingPopup(float distance)
    {
		raceEnd.enabled = true;
        nextButtonShow();
        firstName.text = "Distance is: " + distance;
		// A time scale of 0 freezes the scene, and Start resets it to 1 when a scene loads.
		Time.timeScale = 0;
    }

    public void menu()
    {
        Application.LoadLevel("menu");
    }

    public void Faul()
    {
        faul.enabled = true;
        Debug.Log("function called faul");
		raceEnd.enabled = false;
    }

    public void restart()
    {
        Application.LoadLevel("javlin");
    }

    public void nextButtonShow()
    {
        Debug.Log("110 hurdl race" + PlayerPrefs.GetInt("110m_hurdle_race"));
        Debug.Log("1javelin_throw" + PlayerPrefs.GetInt("javelin_throw"));
        // The next button appears only when javelin_throw is 1.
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
        {
            if (PlayerPrefs.GetInt("javelin_throw") == 1)
            {
                // Marks the step as taken, so the check above fails afterwards.
                PlayerPrefs.SetInt("javelin_throw", 3);
                Application.LoadLevel("cuby_3");
            }


        }
    }

    public void ScoreBoard()
    {
        PlayerPrefs.SetInt("gameScoreCard", 1);
        Application.LoadLevel("menu");
    }


    public IEnumerator raceStart()
    {
        // Timeline: after 2 s the text is shown, after 1 s more it reads "GO", and after another 1
        // s the canvases hide and cubyDiskT is enabled. WaitForSeconds uses scaled time, which
        // Start has set to 1.
        yield return new WaitForSeconds(2f);
        raceStartText.enabled = true;
        yield return new WaitForSeconds(1f);
        raceStartText.text = "GO";
        yield return new WaitForSeconds(1);
        raceStartText.enabled = false;
        startCanvas.enabled = false;
        cuby.GetComponent<cubyDiskT>().enabled = true;
    }
}
