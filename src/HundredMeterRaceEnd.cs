/*
 * Holds a race manager link and a win flag, and its trigger handler does nothing.
 */
using UnityEngine;

public class hundredMeterRaceEnd : MonoBehaviour {

	public raceManager man;

	public bool playerWon;
	private int id;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other) {
	}
}
