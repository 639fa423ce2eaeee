/*
 * Holds a manager link, a win flag and an id.
 */
using UnityEngine;

public class hurdleEndRace : MonoBehaviour {
	public HurdleManeger man;
	public bool playerWon;
	public int id;
}
