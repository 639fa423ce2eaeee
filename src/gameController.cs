/*
 * Drives the main menu by switching which canvases are shown and turning the player's choices into
 * PlayerPrefs flags that the race scenes read. Start zeroes the champ and event flags each time
 * the menu loads, and opens the score card when a race scene has asked for it through
 * gameScoreCard. The play and practice handlers set one flag per ticked event, then load the first
 * event in the order 100 m, hurdles, LJ, javelin. They clear only that event's flag, so the rest
 * remain for the next buttons of later scenes. The Champ methods queue hurdles and javelin, record
 * which colour was chosen, and start at cuby_1.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameController : MonoBehaviour 
{
	/// <summary>
	/// Assigned in the inspector; the Practice toggles feed practiceSelectedGames and the other
	/// four feed playSelectedGames.
	/// </summary>
	public Canvas firstMenu;
	public Canvas gameSelection;
	public Canvas practiceGameSelection;
	public Toggle gameOnePractice;
	public Toggle gameTwoPractice;
	public Toggle gameThreePractice;
	public Toggle gamefourPractice;
	public Canvas gameSelect;
	public Toggle gameOne;
	public Toggle gameTwo;
	public Toggle gameThree;
	public Toggle gamefour;
	public Canvas highScore;
	public Canvas world;
	public Canvas worldRankCanvas;
	public Canvas ChampRankCanvas;
	public Canvas Champions;
	// Use this for initialization
	void Start () 
	{
		// Without this reset, flags left from an earlier run would pick the colour or the next
		// event of the new one.
		PlayerPrefs.SetInt ("champ1", 0);
		PlayerPrefs.SetInt ("champ2", 0);
		PlayerPrefs.SetInt ("champ3", 0);
		PlayerPrefs.SetInt ("champ4", 0);
		PlayerPrefs.SetInt ("100m_race", 0);
		PlayerPrefs.SetInt ("110m_hurdle_race", 0);
		PlayerPrefs.SetInt ("LJ", 0);
		PlayerPrefs.SetInt ("javelin_throw", 0);
		Debug.Log(PlayerPrefs.GetInt("gameScoreCard"));		
		// Set by cuby_22manager.ScoreBoard before it loads this scene.
		if (PlayerPrefs.GetInt ("gameScoreCard") == 1) {
			scoreCard ();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns to the first menu, opening the score card if one is still pending.
	/// </summary>
	public void MenuMethod()
	{
		firstMenu.enabled = true;
		gameSelection.enabled = false;
		if (PlayerPrefs.GetInt ("gameScoreCard") == 1) {
			scoreCard ();
		}
	}
	public void firstMenuMethod()
	{
		firstMenu.enabled = false;
		gameSelection.enabled = true;
	}
	public void secondMenuMethod()
	{
		gameSelection.enabled = false;
		gameSelect.enabled = true;
	}
	public void closeMenuMethod()
	{
		// Quit has no effect inside the editor.
		Application.Quit();
	}
	/// <summary>
	/// Shows the practice list and hides both selection canvases and the champion list.
	/// </summary>
	public void thirdMenuMethod()
	{
		gameSelection.enabled = false;
		gameSelect.enabled = false;
		practiceGameSelection.enabled = true;
		Champions.enabled = false;
	}
	public void playSelectedGames()
	{
		// Example: with Two and Four ticked, the hurdle and javelin flags become 1. The hurdle
		// branch below clears its flag and loads cuby_2_2, while javelin stays 1, so that scene
		// shows its next button.
		if (gameOne.isOn == true) 
		{
			Debug.Log("Game One is selected");
			PlayerPrefs.SetInt("100m_race" , 1);
		} 
		else 
		{
			Debug.Log("Game One is Not selected");
		}
		
		if (gameTwo.isOn == true) 
		{
			Debug.Log("Game Two is selected");
			PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		} 
		else 
		{
			Debug.Log("Game Two is Not selected");
		}
		
		if (gameThree.isOn == true) 
		{
			Debug.Log("Game Three is selected");
			PlayerPrefs.SetInt("LJ" , 1);
		} 
		else 
		{
			Debug.Log("Game Three is Not selected");
		}
		if (gamefour.isOn == true) 
		{
			Debug.Log("Game four is selected");
			PlayerPrefs.SetInt("javelin_throw" , 1);
		} 
		else 
		{
			Debug.Log("Game Three is Not selected");
		}
		// Only the first flag that is 1 is cleared and loaded; with nothing ticked no scene loads
		// and the menu stays as it is.
		if(PlayerPrefs.GetInt("100m_race") == 1)
		{
			PlayerPrefs.SetInt("100m_race" , 0);
			Application.LoadLevel ("cuby_1");
		}
		else if(PlayerPrefs.GetInt("110m_hurdle_race") == 1)
		{
			PlayerPrefs.SetInt("110m_hurdle_race" , 0);
			Application.LoadLevel ("cuby_2_2");
		}
		else if(PlayerPrefs.GetInt("LJ") == 1)
		{
			PlayerPrefs.SetInt("LJ" , 0);
			Application.LoadLevel ("cuby_3");
		}
		else if(PlayerPrefs.GetInt("javelin_throw") == 1)
		{
			PlayerPrefs.SetInt("javelin_throw" , 0);
			Application.LoadLevel ("javlin");
		}
	}
	public void practiceSelectedGames()
	{
		// Apart from this flag the steps match playSelectedGames, using the practice toggles.
		PlayerPrefs.SetInt ("practice", 1);
		if (gameOnePractice.isOn == true) 
		{
			Debug.Log("Game One is selected");
			PlayerPrefs.SetInt("100m_race" , 1);
		} 
		else 
		{
			Debug.Log("Game One is Not selected");
		}
		
		if (gameTwoPractice.isOn == true) 
		{
			Debug.Log("Game Two is selected");
			PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		} 
		else 
		{
			Debug.Log("Game Two is Not selected");
		}
		
		if (gameThreePractice.isOn == true) 
		{
			Debug.Log("Game Three is selected");
			PlayerPrefs.SetInt("LJ" , 1);
		} 
		else 
		{
			Debug.Log("Game Three is Not selected");
		}
		if (gamefourPractice.isOn == true) 
		{
			Debug.Log("Game Three is selected");
			PlayerPrefs.SetInt("javelin_throw" , 1);
		} 
		else 
		{
			Debug.Log("Game Three is Not selected");
		}
		if(PlayerPrefs.GetInt("100m_race") == 1)
		{
			PlayerPrefs.SetInt("100m_race" , 0);
			Application.LoadLevel ("cuby_1");
		}
		else if(PlayerPrefs.GetInt("110m_hurdle_race") == 1)
		{
			PlayerPrefs.SetInt("110m_hurdle_race" , 0);
			Application.LoadLevel ("cuby_2_2");
		}
		else if(PlayerPrefs.GetInt("LJ") == 1)
		{
			PlayerPrefs.SetInt("LJ" , 0);
			Application.LoadLevel ("cuby_3");
		}
		else if(PlayerPrefs.GetInt("javelin_throw") == 1)
		{
			PlayerPrefs.SetInt("javelin_throw" , 0);
			Application.LoadLevel ("javlin");
		}
	}
	public void playChampionSelectionMenu()
	{
		gameSelection.enabled = false;
		Champions.enabled = true;
	}
	public void scoreCard()
	{
		// Cleared first so the score card opens once per request.
		PlayerPrefs.SetInt ("gameScoreCard", 0);
		firstMenu.enabled = false;
		highScore.enabled = true;
		world.enabled = true;
		worldRankCanvas.enabled = true;
	}
	/// <summary>
	/// Switches between the champion and world rankings.
	/// </summary>
	public void champScoreCard()
	{
		ChampRankCanvas.enabled = true;
		worldRankCanvas.enabled = false;
	}
	public void worldScoreCard()
	{
		ChampRankCanvas.enabled = false;
		worldRankCanvas.enabled = true;
	}
	public void highScoreClose()
	{
		// Hides every score canvas and brings back the first menu.
		ChampRankCanvas.enabled = false;
		worldRankCanvas.enabled = false;
		world.enabled = false;
		highScore.enabled = false;
		firstMenu.enabled = true;
	}
	public void Champ1()
	{
		// Champ1 to Champ4 differ only in the champ flag they set, which cuby_22manager turns into
		// colour codes 1 to 4.
		PlayerPrefs.SetInt ("Championship", 1);
		PlayerPrefs.SetInt("champ1" , 1);
		PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		PlayerPrefs.SetInt("javelin_throw" , 1);
		// Hurdles and javelin stay queued for the next buttons of the later scenes.
		Application.LoadLevel ("cuby_1");
	}
	public void Champ2()
	{
		PlayerPrefs.SetInt ("Championship", 1);
		PlayerPrefs.SetInt("champ2" , 1);
		PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		PlayerPrefs.SetInt("javelin_throw" , 1);
		Application.LoadLevel ("cuby_1");
	}
	public void Champ3()
	{
		PlayerPrefs.SetInt ("Championship", 1);
		PlayerPrefs.SetInt("champ3" , 1);
		PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		PlayerPrefs.SetInt("javelin_throw" , 1);
		Application.LoadLevel ("cuby_1");
	}
	public void Champ4()
	{
		PlayerPrefs.SetInt ("Championship", 1);
		PlayerPrefs.SetInt("champ4" , 1);
		PlayerPrefs.SetInt("110m_hurdle_race" , 1);
		PlayerPrefs.SetInt("javelin_throw" , 1);
		Application.LoadLevel ("cuby_1");
	}
}
