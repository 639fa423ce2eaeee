using UnityEngine;

public class gameSelectionScrollInputHandler : MonoBehaviour
{
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= HandleOnSwipe;
	}

	// Use this for initialization
	void Start()
	{
		// Subscribed in Start but removed in OnDisable, so re-enabling the object after a disable
		// leaves the handler unsubscribed.
		FingerGestures.OnFingerSwipe += HandleOnSwipe;

	}

	void HandleOnSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if (direction == FingerGestures.SwipeDirection.Left)
		{
			// Requires a gameSelectionScroll on the same GameObject.
			GetComponent<gameSelectionScroll>().onSwipeLeft();
			Debug.Log ("Left Swipe");

		}
	}
}
