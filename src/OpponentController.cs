/*
 * Moves a networked opponent along x toward the latest position passed to SetPlayerInformation, at
 * the received speed per physics step, and feeds that speed to its jog animation; the first update
 * also sets its team material.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

public class OpponentController : MonoBehaviour {
	private bool SetTeamCheck;
	private string SenderId;
	public string Name;
	public int PlayerId;
	private float opponentSpeed;
	private Vector3 targetPosition;
	public string speedOfHero;
	private Animator anim;
	public Material selectedTeamMaterial;
	public bool ReadyPlayer;
	void Start () {
		SetTeamCheck = false;
		// Start resets the target to the current spot, so a target set by an update that arrives
		// before Start runs is overwritten.
		targetPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		anim = GetComponent<Animator>();
	}
	public void SetSenderId(string Id) {
		Debug.Log ("sender id set");
		SenderId=Id;
	}
	public void SetId(int oppoId){
		PlayerId = oppoId;
	}
	public string GetSenderId() {
		Debug.Log ("sender id get");
		return SenderId;
	}
	public void  SetName(string playerName) {
		
		Name=playerName;
	}
	//posX,posZ,movement,teamIndex,showingReady
	public void SetPlayerInformation(float posX,float posZ,float speed,float teamId,float ready) {
		Debug.Log ("the ready count = "+ready);
		// Ready arrives as a float, 1 for ready and 0 for not, with 0.5 as the cut-off.
		if (ready >= 0.5f) {
			ReadyPlayer=true;
			Debug.Log("ReadyPlayer true = "+ReadyPlayer);
		}
		else {
			ReadyPlayer=false;
			Debug.Log("ReadyPlayer false = "+ReadyPlayer);
		}
		if (!SetTeamCheck) {
			// The team is applied once, from the first update; the cast truncates teamId, e.g. 2.0
			// to 2.
			SetTeam((int) teamId);
			SetTeamCheck = true;
		}
		// Only x comes from the update; y and z keep this object's own values.
		targetPosition = new Vector3 (posX, transform.position.y, transform.position.z);
		Debug.Log("possiton of other player x "+posX+" speed  is "+speed);
		opponentSpeed=speed;
	}
	private void SetTeam(int teamId ){
		string colorName=GameDirector.instance.dataModel.GetTeam(teamId).name;
		selectedTeamMaterial = (Material)Resources.Load ("TeamMaterials/Materials/"+colorName, typeof(Material));
		GetComponentInChildren<Renderer> ().material = selectedTeamMaterial;
	}
	void FixedUpdate () {
		anim.SetFloat("jog", opponentSpeed);
		if(transform.position.x != targetPosition.x && opponentSpeed > 0.2f) {
			// The step is opponentSpeed units per FixedUpdate, not scaled by time: at 0.5, a gap
			// of 3 units closes in six steps. At 0.2 or less the opponent stands still while the
			// animation still gets the speed.
			transform.position = Vector3.MoveTowards(transform.position, targetPosition,opponentSpeed);
			speedOfHero = "x position = " + transform.position.x;
		   
		}
		
	}
}
