/*
 * Turns an upward finger drag into a speed-up for the assigned runner while its swipe flag is on.
 */
using UnityEngine;

public class RaceInputHandler : MonoBehaviour {
	
	public playerRunRace player;
	
	void OnDisable() {
		FingerGestures.OnFingerDragMove -= HandleOnFingerDragMove;
	}
	
	void OnEnable () {
		// Pairing this with the removal in OnDisable stops the static event from calling a
		// disabled handler.
		FingerGestures.OnFingerDragMove += HandleOnFingerDragMove;
	}
	
	void HandleOnFingerDragMove( int index, Vector2 fingerPos, Vector2 delta ) {
		if(delta.y > 5 && player.swipeOn)
			player.speedUp();
	}
	
}
