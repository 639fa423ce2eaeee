/*
 * Picks the single or multiplayer player group at start. In a match it creates one hidden opponent
 * per remote participant, all at the same starting point. Each opponent's script gets the sender
 * id, display name and an id from 2 upward, and is added to a freshly created opponentsLongJump
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

public class MutliplayerGameManagerTrunBase : MonoBehaviour {
	
	public GameObject opponentPrefab;
	public GameObject PlayersSingle;
	public GameObject PlayersMultiPlayer;
	bool _multiplayerReady;
	string _myParticipantId;
	public MultiplayerController multiplayerController;
	
	Vector3 _startingPoint = new Vector3(-0.68f, 0f, 0f);
	
	void Start( ) {
		multiplayerController = GameObject.Find ("GooglePlayService").GetComponent<MultiplayerController>();
		if (MultiplayerController.Instance.multiCheck) {
			PlayersSingle.SetActive(false);
			PlayersMultiPlayer.SetActive(true);
			SetupMultiplayerGame ();
			
		}
		else {
			PlayersSingle.SetActive(true);
			PlayersMultiPlayer.SetActive(false);
		}
	}
	
	void SetupMultiplayerGame() {  
		
		int opponentId = 2;
		_myParticipantId = MultiplayerController.Instance.GetMyParticipantId();
		List<Participant> allPlayers = MultiplayerController.Instance.GetAllPlayers();
		multiplayerController.readyPlayerList = new List<string> ();
		// Replacing both lists drops any opponents kept from a previous setup.
		multiplayerController.opponentsLongJump= new List<opponentLongJumpScript> ();
		
		for (int i = 0; i < allPlayers.Count; i++) {
			string playerId = allPlayers[i].ParticipantId;
			Debug.Log("Setting up player for " + playerId);
			
			if (string.Equals(playerId, _myParticipantId)) {
				Debug.Log("Setting up hero for game ");
				continue;
			}
			
			Vector3 loc = new Vector3(_startingPoint.x , _startingPoint.y, _startingPoint.z);
			Debug.Log ("Setting up opponent for game ");
			GameObject opponentObj=Instantiate(opponentPrefab,loc,Quaternion.Euler(0, 270, 0));
			// Opponents are created inactive, so they neither show nor run their scripts until
			// something activates them.
			opponentObj.SetActive (false);
			// The script is read from the prefab rather than added here, so the prefab must carry
			// opponentLongJumpScript or this is null and the next call throws.
			opponentLongJumpScript opponent = opponentObj.GetComponent <opponentLongJumpScript> ();
			
			opponent.SetSenderId(playerId);
			opponent.SetName(allPlayers[i].DisplayName);
			opponent.SetId(opponentId);
			multiplayerController.opponentsLongJump.Add (opponent);
			opponentId++;
			Debug.Log("count added to opponent "+ multiplayerController.opponentsLongJump.Count );
		}
	}
	
}
