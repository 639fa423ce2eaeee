using UnityEngine;

public class gameSelectionScrollInputHandler : MonoBehaviour
{
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= HandleOnSwipe;
	}

	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so re-enabling the object subscribes
		// it again.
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
