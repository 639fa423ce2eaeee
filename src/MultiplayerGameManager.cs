/*
 * Prepares the race scene at start. In single play it switches on every preset player object. In a
 * match it first empties the controller's readyPlayerList and opponents list. It then spawns one
 * opponent object per remote participant, gives each the participant's id, display name and a
 * numeric id, and registers it in opponents.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

public class MultiplayerGameManager : MonoBehaviour {
	
	public GameObject opponentPrefab;
    public GameObject[] Players;
    bool _multiplayerReady;
	string _myParticipantId;
	public MultiplayerController multiplayerController; 
	
	Vector3 _startingPoint = new Vector3(725.24f, 0f, -3f);
	float _startingPointZOffset=2f;
	void Start( ) {
		// The scene object is looked up by name at each start; if no object has that name, Find
		// returns null and the GetComponent call throws.
		multiplayerController = GameObject.Find ("GooglePlayService").GetComponent<MultiplayerController>();
		_startingPointZOffset = 2f;
		if (MultiplayerController.Instance.multiCheck) {
			SetupMultiplayerGame ();
			Debug.Log ("SetupMultiplayerGame is Called ");
		}
		else {
			singlePlay();
		}
	}
	
	//no multiplayer
	void singlePlay() {
		for (int i =0; i<Players.Length; i++) {
			Players[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Places two opponents 2 and 4 units along z from the starting point (z -1 and 1) and turns
	/// off their own run script so OpponentController drives them; these get no sender id, name or
	/// id.
	/// </summary>
	void SpawnTwoOpponents() {
		int counter =0;
		for (int i = 0; i < 2; i++) {
			counter++;
			Vector3 loc = new Vector3(_startingPoint.x , _startingPoint.y, _startingPoint.z+counter*_startingPointZOffset);
			Debug.Log ("Setting up opponent for game ");
			GameObject opponentLine=Instantiate(opponentPrefab,loc,Quaternion.Euler(0, 270, 0));
			opponentLine.GetComponent <playerRunRace> ().enabled = false;
			opponentLine.AddComponent <OpponentController> ();
		}
	}
	public void SetupMultiplayerGame() {  
		
		// Remote opponents are numbered from 2 upward in participant order.
		int opponentId = 2;
		_myParticipantId = MultiplayerController.Instance.GetMyParticipantId();
		List<Participant> allPlayers = MultiplayerController.Instance.GetAllPlayers();
		multiplayerController.readyPlayerList = new List<string> ();
		int counter =0;
		
		// Both branches leave opponents empty, so no entries from an earlier setup are kept.
		if (multiplayerController.opponents.Count != 1) {
			multiplayerController.opponents = new List<OpponentController> ();
			Debug.Log("opponents.Count is not one");
		} else {
			Debug.Log("opponents.Count is one");
			multiplayerController.opponents.Clear ();
		}
		
		for (int i = 0; i < allPlayers.Count; i++) {
			string playerId = allPlayers[i].ParticipantId;
			Debug.Log("Setting up player for " + playerId);
			
			// The local participant is skipped, so counter and opponentId grow only for remote players.
			if (string.Equals(playerId, _myParticipantId)) {
				Debug.Log("Setting up hero for game ");
				continue;
			}
			counter++;
			// Example: with participants A, local, C and a z offset of 2, A gets counter 1 at z -1
			// with id 2, and C gets counter 2 at z 1 with id 3.
			Vector3 loc = new Vector3(_startingPoint.x , _startingPoint.y, _startingPoint.z+counter*_startingPointZOffset);
			Debug.Log ("Setting up opponent for game ");
			GameObject opponentLine=Instantiate(opponentPrefab,loc,Quaternion.Euler(0, 270, 0));
			opponentLine.AddComponent <OpponentController> ();
			OpponentController controller = opponentLine.GetComponent <OpponentController> ();
		
			controller.SetSenderId(playerId);
			controller.SetName(allPlayers[i].DisplayName);
			controller.SetId(opponentId);
			multiplayerController.opponents.Add (controller);
			opponentId++;
			Debug.Log("count added to opponent "+ multiplayerController.opponents.Count );
		}
	
	}
	
}
