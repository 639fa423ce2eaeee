/*
 * Drives one computer-controlled hurdler: Start picks this runner's name and Id, then builds a
 * speed range from the selected team's game skill, shifted by the AI's stored win or loss streak,
 * and draws max_count_AI from it. The runner stays idle until the manager's GameStartEvent calls
 * startRun. After that, Update moves it forward every frame at a speed set by max_count_AI.
 * Trigger contacts make it jump hurdles, and the first contact with the finish reports it to the
 * manager exactly once.
 */
using UnityEngine;

public class AIHurdle : MonoBehaviour
{

	/// <summary>
	/// Found by scene object name in Start, which subscribes to its GameStartEvent; it also
	/// receives the finish report.
	/// </summary>
	public HurdleManeger man;
	/// <summary>
	/// Set to 1.5 by startRun and raised by 0.01 per frame until it reaches max_count_AI; RunSlow
	/// rounds it to cap the dust particles.
	/// </summary>
	public float animation_count_AI;
	public float max_count_AI;
	public bool AI1;
	public bool AI2;
	public bool AI3;
	public bool end;
	/// <summary>
	/// Bounds for the random draw of max_count_AI, both derived in Start from the skill value.
	/// </summary>
	public float maxRange;
	public float minRange;

	public float AILossGames;
	public float AIwonGames;

	public bool gameStart;
	public string name_AI;
	public int Id;
	private Animator anim;
	public GameObject dustPrticle; // dust particle for jog 
	public Transform ParticleTransform;

	/// <summary>
	/// Spawns a dust effect at ParticleTransform and parents it to this runner, keeping its world
	/// position, so it travels with the runner.
	/// </summary>
	public void RunSlow()
	{
		Debug.Log ("Running Slow");
		GameObject instance = Instantiate (dustPrticle, ParticleTransform.position, Quaternion.identity);
		instance.transform.SetParent (this.gameObject.transform, true);
		instance.transform.position = ParticleTransform.position;
		instance.transform.rotation = ParticleTransform.transform.rotation;
		instance.GetComponent<ParticleSystem> ().maxParticles = (int)System.Math.Round (animation_count_AI);
		instance.GetComponent<ParticleSystem> ().enableEmission = true;
	}

    // Use this for initialization
    void Start()
    {
		// Resolved at runtime, so a scene object with exactly this name and a HurdleManeger
		// component must exist.
		man = GameObject.Find ("_mnager").GetComponent<HurdleManeger> ();
		man.GameStartEvent += startRun;
		// Get player infromation 
		anim = GetComponent<Animator> ();
			// The flags are checked in order and only the first true one applies; if none is set,
			// name_AI and Id keep their Inspector values. Ids 2 to 4 map to Selected_AI_Id slots 0
			// to 2.
			if (AI1){
			name_AI =GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[0]);
				Id = 2;
			}
			else if (AI2){
			name_AI =GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[1]);
				Id = 3;
			}
			else if (AI3){
			name_AI =GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[2]);
				Id =4;
			}
		AILossGames = GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
		AIwonGames = GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);

		maxRange = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
		// High skill lowers the range more: skill 5.0 gives max 3.2 and min 2.7, while skill 4.0
		// gives max 3.2 and min 2.8.
		if(maxRange >= 4.6f){
			maxRange = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1.8f;
			minRange = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 2.3f;
		}
		else{
			maxRange = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 0.8f;
			minRange = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1.2f;
		}

		// The win streak is checked first, so the loss streak is used only when the AI has no
		// recorded wins. Each game in a streak shifts one bound by 0.1; for example, 2 wins with
		// max 3.2 and min 2.7 give max 3.0.
		if (GameDirector.instance.AIRecords.AIWinValue (GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1) {
			if (maxRange == minRange) {
				minRange = minRange - AIwonGames / 10;
			} else {
				maxRange = maxRange - AIwonGames / 10;
			}
			// Floors keep the speed positive after a long win streak by resetting either bound to
			// 1.5.
			if (maxRange < 1) {
				maxRange = 1.5f;
			}
			if (minRange <= 0) {
				minRange = 1.5f;
			}
		} else if (GameDirector.instance.AIRecords.AILostValue (GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1) {
			if (minRange == maxRange) {
				maxRange = maxRange + AILossGames / 10;
			} else {
				minRange = minRange + AILossGames / 10;
			}
		}
		// The float overload of Random.Range includes both ends, so equal bounds give a fixed
		// speed.
		max_count_AI = Random.Range (minRange, maxRange);
    }

	void Update()
    {
        // Extra gravity of 5 times normal at 60 frames a second, scaled by deltaTime since this
        // runs in Update.
        GetComponent<Rigidbody>().AddForce(5 * Physics.gravity * Time.deltaTime * 60); //My custom gravity value : 5
		if(gameStart){
			// Ramps from 1.5 in steps of 0.01 per frame; for example, reaching 3.0 takes 150
			// frames.
			if (animation_count_AI < max_count_AI) {
				animation_count_AI += 0.01f;
			} else if (animation_count_AI > max_count_AI) {
				animation_count_AI = max_count_AI;

			}
			// Moves as at 60 frames a second, scaled by deltaTime, so speed does not depend on frame rate.
			transform.Translate(Vector3.back * max_count_AI * 0.06f * Time.deltaTime * 60);
		}
    }

	public void startRun()
	{
		// Called through GameStartEvent when the race starts; it starts the jog animation, sets
		// the particle count's starting value and lets Update begin moving the runner.
		anim.SetBool ("JogStart", true);
		animation_count_AI = 1.5f;
		gameStart = true;
	}

	void OnTriggerEnter(Collider other){
		// The Vector2 becomes (0, 18, 0), an instant upward kick for clearing the hurdle.
		if (other.gameObject.tag == "hurdle") {
			GetComponent<Rigidbody>().AddForce (new Vector2 (0, 18), ForceMode.Impulse);
		}
		// The end flag stops repeated finish-trigger contacts from reporting this runner twice;
		// false marks it as not the player.
		if (other.gameObject.tag == "end" && !end) {
			end = true;
			man.setNames (name_AI,false,Id);
		}
	}
}
