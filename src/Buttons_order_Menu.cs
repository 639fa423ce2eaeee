/*
 * Drives the game selection menu. Toggle registers a tapped game with the director's selection
 * manager. It fills the next small selected slot with that game's icon and a click handler that
 * removes it, then scrolls the bar to the card. UnRegisterGame rebuilds every slot from the
 * manager's list, so slot order matches selection order. The four shift methods point the two side
 * buttons (index 0 for right, 1 for left) at a neighbouring game. They show a lock in the lite
 * build, and grey the button out when PracticeState is true in practice mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class Buttons_order_Menu : MonoBehaviour {
	public gameControllerNew  Manager ;
	public GameObject[] Buttons;
	public GameObject[] ButtonsInnerObjects;
	public GameObject[] SelectedGames;
	public GameObject[] ButtonstextTitle;
	public GameObject[] SideButtons;
	public GameObject[] SideButtonsInnerImageObjects;
	public GameObject[] SideButtonsInnerTextObjects;


	public Image[] LockImages;


	public Sprite[] ButtonBase;
	public GameObject[] BlackBox;
	int count ;

	public Scrollbar bar;
	public float Barvalue;
    // Use this for initialization
    void Start () {
		
		// Found by name, so the scene needs an object called "_manager" carrying
		// gameControllerNew; the shift methods query PracticeState on it.
		Manager = GameObject.Find ("_manager").GetComponent<gameControllerNew> ();
		// Same value Toggle assigns for id 0, so the bar starts on the first card.
		bar.value = 0.037f;
    }

	public void MoveBar()
    {
		StartCoroutine(wait());
	}

	/// <summary>
	/// After a 0.1 s delay, tweens from the bar's current value to Barvalue over 0.3 s. iTween
	/// calls tweenOnUpdateCallBack by its string name on every step, so renaming that method
	/// silently stops the scroll.
	/// </summary>
	public IEnumerator wait()
    {
		Debug.Log("Now its called");
		yield return new WaitForSeconds(0.1f);
		iTween.ValueTo(gameObject, iTween.Hash(
		"from", bar.value,
		"to", Barvalue,
		"time", 0.3f,
		"onupdatetarget", gameObject,
		"onupdate", "tweenOnUpdateCallBack",
		"easetype", iTween.EaseType.easeOutQuad));
	}

	void tweenOnUpdateCallBack(float newValue)
	{
		bar.value = newValue;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Toggle(int id)
	{
		// In the lite build, ids 2 and up only raise a popup; nothing is registered and the bar
		// does not move.
		if (GameDirector.instance.LiteVersion == true && id >= 2)
		{

			string message = "Wait for the full version to play all athletic games";

			GameDirector.instance.errorMsgPopUpCalling(message, 3);
			return;

		}
		else if (GameDirector.instance.Practice == false)
		{
			// Marks the clicked button as selected, so this path must be reached from a UI click
			// while EventSystem has a current selection.
			EventSystem.current.currentSelectedGameObject.GetComponent<Image>().overrideSprite = ButtonBase[1];


		}
		else
		{
			// Practice mode keeps a single game. The card of the manager's next game goes back to
			// the base sprite, and the list is cleared before the new game is registered.
			if (GameDirector.instance.gameSelectionManager.selectedGames != null)
			{
				if (GameDirector.instance.gameSelectionManager.selectedGames.Count > 0)
				{

					int buttonId = GameDirector.instance.gameSelectionManager.GetNextGame().id;
					ButtonsInnerObjects[buttonId].GetComponent<Image>().overrideSprite = ButtonBase[0];
				}
			}
			GameDirector.instance.gameSelectionManager.SelectListReset();
		}
		if (GameDirector.instance.gameSelectionManager.selectedGames != null)
		{
			// Length before registering; comparing it afterwards shows whether RegisterGame grew
			// the list, and no slot is filled if it did not.
			count = GameDirector.instance.gameSelectionManager.selectedGames.Count;
		}

		Debug.Log("check last sibling " + Buttons[id].gameObject.GetComponent<RectTransform>().GetSiblingIndex());
		GameDirector.instance.gameSelectionManager.RegisterGame(GameDirector.instance.dataModel.GetGame(id));
		if (GameDirector.instance.gameSelectionManager.selectedGames != null)
			{
			if (GameDirector.instance.Practice == true)
			{
				if (GameDirector.instance.gameSelectionManager.selectedGames.Count <= 1)
				{
					EventSystem.current.currentSelectedGameObject.GetComponent<Image>().overrideSprite = ButtonBase[1];
				}
			}
			}

			// The new game goes into the slot at the list's last position; with two games already
			// chosen, the third fills SelectedGames[2].
			if (GameDirector.instance.gameSelectionManager.selectedGames.Count > count)
			{
				int buttonId = GameDirector.instance.gameSelectionManager.selectedGames.Count - 1;
				int selectedId = id;

                // Loads the icon by game id, so Resources must hold a sprite named after each id
                // in this folder.
                SelectedGames[buttonId].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Selection_Screen/small_button/" + id, typeof(Sprite));

				SelectedGames[buttonId].SetActive(true);
				SelectedGames[buttonId].GetComponent<Button>().onClick.RemoveAllListeners();
				// The lambda captures the local copies, so each slot's handler removes its own
				// game and slot.
				SelectedGames[buttonId].GetComponent<Button>().onClick.AddListener(() => UnRegisterGame(selectedId,buttonId));
			}
		// Maps card ids 0 to 6 to scroll positions, for example id 3 to 0.55; any other id keeps
		// the previous Barvalue.
		if (id == 0)
		{
			Barvalue = 0.037f;
		}
		else if (id == 1)
		{
			Barvalue = 0.2f;
		}
		else if (id == 2)
			Barvalue = 0.35f;
		else if (id == 3)
			Barvalue = 0.55f;
		else if (id == 4)
			Barvalue = 0.67f;
		else if (id == 5)
			Barvalue = 0.83f;
		else if (id == 6)
			Barvalue = 1f;


		MoveBar();
	}
	/// <summary>
	/// Practice mode clears the whole list first. The card then returns to its base sprite and the
	/// game is unregistered. Every slot is emptied, then refilled from list positions 0 to count-1,
	/// which closes gaps: removing the first of three games moves the other two into slots 0 and 1.
	/// </summary>
	public void UnRegisterGame(int gameId,int buttonId)
	{
		if (GameDirector.instance.Practice == true)
		{
			GameDirector.instance.gameSelectionManager.SelectListReset();
		}
		// Expects each Buttons entry to carry a Script component whose InnerObjects holds an
		// Image.
		Buttons[gameId].GetComponent<Script>().InnerObjects.GetComponent<Image>().overrideSprite = ButtonBase[0];
		Debug.Log("unregister game id " + gameId +" button id  "+ buttonId);
		GameDirector.instance.gameSelectionManager.UnregisterGame(GameDirector.instance.dataModel.GetGame(gameId));
		SelectedGames[buttonId].SetActive(false);
		int count = GameDirector.instance.gameSelectionManager.selectedGames.Count;
		for (int j = 0; j < SelectedGames.Length; j++)
		{
			SelectedGames[j].GetComponent<Button>().onClick.RemoveAllListeners();
			SelectedGames[j].SetActive(false);

		}
		for (int i = 0; i < count; i++)
		{
			int selectedId = GameDirector.instance.gameSelectionManager.selectedGames[i].id;
			int buttonIndex = i;

			SelectedGames[i].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Selection_Screen/small_button/" + selectedId, typeof(Sprite));
			SelectedGames[i].GetComponent<Button>().onClick.AddListener(() => UnRegisterGame(selectedId,buttonIndex));
			SelectedGames[i].SetActive(true);
		}
	}
	#region bar_movement_using_arrow
	/// <summary>
	/// Points the left side button at game Id, showing the passed sprite and title and binding its
	/// click to Toggle(Id).
	/// </summary>
	public void ButtonShiftLeft(Sprite ButtonImage, string Title, int Id)
	{
		if(GameDirector.instance.LiteVersion == true && Id >= 2)
			LockImages[1].gameObject.SetActive(true);
		else 
			LockImages[1].gameObject.SetActive(false);

		// A true PracticeState in practice mode disables the button and shows the BlackBox overlay
		// over it.
		bool practiceState = Manager.PracticeState(Id);
		if (practiceState == true && GameDirector.instance.Practice == true)
		{
			SideButtons[1].GetComponent<Button>().enabled = false;
			BlackBox[1].SetActive(true);
		}
		else
		{
			SideButtons[1].GetComponent<Button>().enabled = true;
			BlackBox[1].SetActive(false);
		}
		// Old listeners are removed first, so repeated shifts do not stack several Toggle calls on
		// one click.
		SideButtons[1].GetComponent<Button>().onClick.RemoveAllListeners();
		SideButtons[1].GetComponent<Button>().onClick.AddListener(() => Toggle(Id));
		if (Id == 0)
		{
			// Re-shows the button that ButtonShiftLeftReverse hides at the first game.
			SideButtons[1].SetActive(true);
		}
		SideButtonsInnerImageObjects[1].GetComponent<Image>().overrideSprite = ButtonImage;
		SideButtonsInnerTextObjects[1].GetComponent<Text>().text = Title;
	}
	/// <summary>
	/// Points the left button at the game before buttonId. For buttonId 3, NewId is 2, with title
	/// from ButtonstextTitle[2] and sprite ".../game_selection_base/2". At buttonId 0 there is no
	/// earlier game, so the button is hidden.
	/// </summary>
	public void ButtonShiftLeftReverse(Sprite sprite, string text, int buttonId)
	{
		int NewId = buttonId - 1;
		if(GameDirector.instance.LiteVersion == true && NewId >= 2)
			LockImages[1].gameObject.SetActive(true);
		else 
			LockImages[1].gameObject.SetActive(false);

		bool practiceState = Manager.PracticeState(NewId);
		if (practiceState == true && GameDirector.instance.Practice == true)
		{
			SideButtons[1].GetComponent<Button>().enabled = false;
			BlackBox[1].SetActive(true);
		}
		else
		{
			SideButtons[1].GetComponent<Button>().enabled = true;
			BlackBox[1].SetActive(false);
		}
		SideButtons[1].GetComponent<Button>().onClick.RemoveAllListeners();
		SideButtons[1].GetComponent<Button>().onClick.AddListener(() => Toggle(NewId));
		if (buttonId == 0)
		{
			SideButtons[1].SetActive(false);
		}
		else
		{
			SideButtonsInnerTextObjects[1].GetComponent<Text>().text = ButtonstextTitle[NewId].GetComponent<Text>().text;
			SideButtonsInnerImageObjects[1].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Selection_Screen/game_selection_base/" + NewId, typeof(Sprite));
		}
	}
	/// <summary>
	/// Mirror of ButtonShiftLeft for the right side button, index 0.
	/// </summary>
	public void ButtonShiftRight(Sprite ButtonImage, string Title, int Id)
	{
		if (GameDirector.instance.LiteVersion == true && Id >= 2)
			LockImages[0].gameObject.SetActive(true);
		else 
			LockImages[0].gameObject.SetActive(false);

		bool practiceState = Manager.PracticeState(Id);
		if (practiceState == true && GameDirector.instance.Practice == true)
		{
			SideButtons[0].GetComponent<Button>().enabled = false;
			BlackBox[0].SetActive(true);
		}
		else
		{
			SideButtons[0].GetComponent<Button>().enabled = true;
			BlackBox[0].SetActive(false);
		}
		SideButtons[0].GetComponent<Button>().onClick.RemoveAllListeners();
		SideButtons[0].GetComponent<Button>().onClick.AddListener(() => Toggle(Id));
		if (Id == 6)
		{
			// Re-shows the button that ButtonShiftRightReverse hides at the last game.
			SideButtons[0].SetActive(true);
		}
		SideButtonsInnerImageObjects[0].GetComponent<Image>().overrideSprite = ButtonImage;
		SideButtonsInnerTextObjects[0].GetComponent<Text>().text = Title;

	}
	/// <summary>
	/// Points the right button at the game after buttonId, for example 4 gives 5. At buttonId 6,
	/// the last id in the Barvalue table, the button is hidden.
	/// </summary>
	public void ButtonShiftRightReverse(Sprite sprite, string text, int buttonId)
	{
		int NewId = buttonId + 1;
		if (GameDirector.instance.LiteVersion == true && NewId >= 2)
			LockImages[0].gameObject.SetActive(true);
		else 
			LockImages[0].gameObject.SetActive(false);

		bool practiceState = Manager.PracticeState(NewId);
		if (practiceState == true && GameDirector.instance.Practice == true)
		{
			SideButtons[0].GetComponent<Button>().enabled = false;
			BlackBox[0].SetActive(true);
		}
		else
		{
			SideButtons[0].GetComponent<Button>().enabled = true;
			BlackBox[0].SetActive(false);
		}
		SideButtons[0].GetComponent<Button>().onClick.RemoveAllListeners();
		SideButtons[0].GetComponent<Button>().onClick.AddListener(() => Toggle(NewId));
		if (buttonId == 6)
		{
			SideButtons[0].SetActive(false);
		}
		else
		{
			SideButtonsInnerTextObjects[0].GetComponent<Text>().text = ButtonstextTitle[NewId].GetComponent<Text>().text;
			SideButtonsInnerImageObjects[0].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Selection_Screen/game_selection_base/" + NewId, typeof(Sprite));
		}

	}
	#endregion
}
