using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Results popup for a scene that names only the player; the 2nd and 3rd places are always shown as
/// computer.
/// </summary>
public class manager : MonoBehaviour 
{
	public Canvas raceEnd;
	public Text firstName;
	public Text secondName;
	public Text thirdName;
	public GameObject next;
	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	public void endingPopup(string name)
	{
		this.raceEnd.enabled = true;
		nextButtonShow ();
		firstName.text = "1: " + name;
		secondName.text = "2: computer";
		thirdName.text = "3: computer";
		Time.timeScale = 0f;
	}
	public void menu()
	{
		Application.LoadLevel ("menu");
	}
	public void restart()
	{
		Application.LoadLevel ("Game_1");
	}
	/// <summary>
	/// The hurdle flag is checked before javelin. Each is left at 1 here (writing 1 again changes
	/// nothing), so that nextButtonPressed still finds it, consumes it and loads the next level.
	/// </summary>
	public void nextButtonShow()
	{
		if (PlayerPrefs.GetInt ("110m_hurdle_race") == 1) {
			PlayerPrefs.SetInt ("110m_hurdle_race",1);
			next.SetActive (true);
		} else if (PlayerPrefs.GetInt ("javelin_throw") == 1) {
			PlayerPrefs.SetInt("javelin_throw",1);
			next.SetActive(true);
		}
	}
	public void nextButtonPressed()
	{
		if (PlayerPrefs.GetInt ("110m_hurdle_race") == 1) {
			PlayerPrefs.SetInt ("110m_hurdle_race",0);
			Application.LoadLevel ("Game_2");
		} else if (PlayerPrefs.GetInt ("javelin_throw") == 1) {
			PlayerPrefs.SetInt("javelin_throw",3);
			Application.LoadLevel ("Game_3");
		}
	}
}
