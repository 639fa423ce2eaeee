using UnityEngine;

public class gameSelectionScroll : MonoBehaviour {

	public GameObject [] positions;
	public GameObject [] gameCards;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void onSwipeLeft()
	{
		// Only the third card moves, sliding to the second slot over 0.8 seconds; other cards and
		// swipe directions are not handled here.
		iTween.MoveTo(gameCards[2] , iTween.Hash("position" , positions[1].transform.position , "time" , 0.8f));

	}
}
