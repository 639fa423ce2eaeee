/*
 * Drives a computer-controlled weightlifter in the lifting minigame. Start copies the player's
 * plate setup, picks an idle animation, derives a difficulty band from the team's skill for the
 * next game shifted by the AI's recorded wins and losses, and picks a lift pattern in caseCalled.
 * StartLifting attaches the rod to the hand and sets lifttart. Update then advances
 * animation_count every frame for that pattern, feeding the animator's "Lift" float and the Power
 * and Stemna bars, until win is set or the count falls to zero and loss starts. won and loss
 * release the rod to physics, play an end animation and report to man.complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiftingAI : MonoBehaviour
{

	Animator anim;
	public int animation_No;

	public Image Power;
	public Image Stemna;
	public int caseCalled;
	/// <summary>
	/// lifttart gates every lift branch in Update and is set only at the end of StartLifting; win
	/// and lose record the outcome passed to man.complete.
	/// </summary>
	public bool lifttart, win;
	/// <summary>
	/// Value fed to the animator's "Lift" float; the win threshold is 4 in case 1 and 5 in cases 2
	/// to 4.
	/// </summary>
	public float animation_count;
	/// <summary>
	/// Once set in cases 5 and 6, the rise stops and animation_count drains toward and below zero.
	/// </summary>
	public bool dec;
	public liftMenager man;
	public GameObject hand, rod, rodTransform;
	public GameObject[] lights;
	public bool lose;
	/// <summary>
	/// The flagged slot chooses the name, the parent object looked up by name and the id (2, 3 or
	/// 4) given to man.complete.
	/// </summary>
	public bool[] AI;
	public string[] AI_Name;
	public Vector3 rodPosition;
	/// <summary>
	/// Seconds since win; the lights turn on at 1, 2 and 3 seconds.
	/// </summary>
	public float winTime;
	public bool functionCalled;
	public float max_count;
	public float min_count;
	public float multiplier;
	public float AILossGames;
	public float AIwonGames;
	public GameObject[] leftSideGreenAI;
	public GameObject[] rightSideGreenAI;
	public GameObject[] leftSideYellowAI;
	public GameObject[] rightSideYellowAI;
	public GameObject[] leftSideRedAI;
	public GameObject[] rightSideRedAI;
	void Start()
	{

		// Copies the plates active on man's bar before anything else, so the AI bar shows the same
		// weight.
		setWeight();
		man.skipButton.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			lights[i].GetComponent<ParticleSystem>().enableEmission = false;
		}

		rodPosition = rod.transform.position;
		anim = GetComponent<Animator>();
		// The integer Random.Range excludes its upper bound, so this yields 1 to 3; the state
		// names below must match the animator exactly, trailing space included.
		animation_No = Random.Range(1, 4);

		if (animation_No == 1)
		{
			anim.Play("Idle ");
		}
		else if (animation_No == 2)
		{
			anim.Play("Idle 1");
		}
		else if (animation_No == 3)
		{
			anim.Play("Idle 2");
		}

		// Halved, so each recorded loss raises the band by half a point, while each win lowers it
		// by a full point.
		AILossGames = GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) / 2;
		AIwonGames = GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
		max_count = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id,
							 GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
		min_count = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id,
							 GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1;

		// Example: skill 5 with 2 wins gives max 3 and min 2, so caseCalled comes from 1 to 4;
		// skill 3 with 3 wins gives max 0 and min -1, clamped to 2 and 1.5.
		if (GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
		{
			min_count = min_count - AIwonGames;
			max_count = max_count - AIwonGames;
			if (max_count < 2)
			{
				max_count = 2;
			}
			if (min_count <= 1)
			{
				min_count = 1.5f;
			}
		}

		// Applied after the win clamps, so a clamped band can be raised again when both records
		// are nonzero.
		if (GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
		{
			min_count = min_count + AILossGames;
			max_count = max_count + AILossGames;
		}


		if (AI[0])
		{
			AI_Name[0] = "Barry";
		}
		if (AI[1])
		{
			AI_Name[1] = "Bruce";
		}
		if (AI[2])
		{
			AI_Name[2] = "Steve";
		}


		// A fractional max_count falls in the band of the next whole value, and anything above 4
		// takes the last band. Lower max_count widens the range to include cases 3 and 4 (slower
		// lifts); case 5 (a drop) is only reachable when max_count is 2 or less, and case 6 never.
		if (max_count <= 2)
		{
			caseCalled = Random.Range(1, 6);
		}
		else if (max_count <= 3)
		{
			caseCalled = Random.Range(1, 5);
		}
		else if (max_count <= 4)
		{
			caseCalled = Random.Range(1, 4);
		}
		else

		{
			caseCalled = Random.Range(1, 3);
		}

		StartCoroutine("StartLifting");
	}

	/// <summary>
	/// Waits 1 s before starting the lift pose and 1 s more before parenting the rod to the hand,
	/// keeping its world pose. After another 3 s it shows the skip button and lets Update begin
	/// advancing the lift.
	/// </summary>
	IEnumerator StartLifting()
	{
		yield return new WaitForSeconds(1f);
		anim.SetBool("StartLift", true);
		yield return new WaitForSeconds(1f);
		rod.transform.SetParent(hand.transform, true);
		yield return new WaitForSeconds(3f);
		man.skipButton.SetActive(true);
		lifttart = true;
		anim.Play("Lift");
	}

	void Update()
	{
		if (win)
		{
			winTime += Time.deltaTime;
		}

		// The windows overlap at 2, and each only turns emission on, so the lights accumulate
		// rather than alternate.
		if (winTime >= 1 && winTime <= 2)
		{
			lights[0].GetComponent<ParticleSystem>().enableEmission = true;
		}
		if (winTime >= 2 && winTime <= 3)
		{
			lights[1].GetComponent<ParticleSystem>().enableEmission = true;
		}
		// functionCalled ensures won starts once even though winTime keeps growing.
		if (winTime >= 3 && !functionCalled)
		{
			functionCalled = true;
			lights[2].GetComponent<ParticleSystem>().enableEmission = true;
			StartCoroutine("won");
		}
		// The rod is pushed on every frame the animator stays in "Losing".
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Losing"))
		{
			rod.GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, 500));
			Debug.Log("losing");
			rod.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 100, 460f));
		}

		if (caseCalled == 1 && lifttart)
		{
			Debug.Log("case 1");
			// Steps are per frame and not scaled by Time.deltaTime; at 0.005 per frame, 4 is
			// reached after 800 frames.
			animation_count += 0.005f;
			if (!win)
			{
				Power.fillAmount += 0.0015f;
				Stemna.fillAmount -= 0.0005f;

			}
			anim.SetFloat("Lift", animation_count);

			if (animation_count >= 4 && !win)
			{

				win = true;
			}
		}
		else if (caseCalled == 2 && lifttart)
		{
			Debug.Log("case 2");
			if (!win)
			{
				Stemna.fillAmount -= 0.0006f;
				if (animation_count <= 2)
				{
					Power.fillAmount += 0.006f;
				}
				if (animation_count >= 2)
				{
					Power.fillAmount += 0.001f;
				}
			}

			// Fast rise: about 67 frames to reach 2, then 0.003 per frame. Between 4 and 5, both
			// increments apply, giving 0.013.
			if (animation_count < 2)
			{
				animation_count += 0.03f;
			}
			anim.SetFloat("Lift", animation_count);

			if (animation_count >= 2)
			{
				animation_count += 0.003f;
			}

			if (animation_count >= 4 && animation_count <= 5)
			{
				animation_count += 0.01f;
			}

			if (animation_count >= 5 && !win)
			{

				win = true;
			}


		}
		else if (caseCalled == 3 && lifttart)
		{
			Debug.Log("case 3");
			if (!win)
			{
				Stemna.fillAmount -= 0.0008f;
				if (animation_count <= 1)
				{
					Power.fillAmount += 0.006f;
					Stemna.fillAmount -= 0.001f;
				}
				if (animation_count >= 1)
				{
					Power.fillAmount += 0.0007f;
					Stemna.fillAmount -= 0.0006f;

				}
			}

			if (animation_count < 1)
			{
				animation_count += 0.01f;
			}
			// The animator gets the value before this frame's later increments; the inclusive
			// bounds let a value sitting exactly on a boundary take two steps in one frame.
			anim.SetFloat("Lift", animation_count);

			if (animation_count >= 1 && animation_count <= 2)
			{
				animation_count += 0.003f;
			}

			if (animation_count >= 2 && animation_count <= 3)
			{
				animation_count += 0.01f;
			}

			// Fast middle section: 0.09 per frame crosses from 3 to 4 in about 12 frames.
			if (animation_count >= 3 && animation_count <= 4)
			{
				animation_count += 0.09f;
			}

			if (animation_count >= 4 && animation_count <= 5)
			{
				animation_count += 0.01f;
			}

			if (animation_count >= 5 && !win)
			{

				win = true;
			}
		}
		else if (caseCalled == 4 && lifttart)
		{
			Debug.Log("case 4");
			if (!win)
			{
				Stemna.fillAmount -= 0.0008f;
				if (animation_count <= 2)
				{
					Power.fillAmount += 0.0005f;
					Stemna.fillAmount -= 0.0001f;
				}
				if (animation_count >= 2)
				{
					Power.fillAmount += 0.0019f;
					// Extra stamina drain applies only once stamina is already at or below 0.1.
					if (Stemna.fillAmount <= 0.1)
					{
						Stemna.fillAmount -= 0.0004f;
					}
				}
			}
			if (animation_count < 1)
			{
				animation_count += 0.01f;
			}
			anim.SetFloat("Lift", animation_count);

			if (animation_count >= 1 && animation_count <= 2)
			{
				animation_count += 0.003f;
			}

			if (animation_count >= 2 && animation_count <= 3)
			{
				animation_count += 0.008f;
			}

			if (animation_count >= 3 && animation_count <= 4)
			{
				animation_count += 0.003f;
			}

			if (animation_count >= 4 && animation_count <= 5)
			{
				animation_count += 0.005f;
			}

			if (animation_count >= 5 && !win)
			{

				win = true;
			}
		}
		else if (caseCalled == 5 && lifttart)
		{
			if (!lose)
			{
				Stemna.fillAmount -= 0.0008f;
				if (animation_count <= 2 && !dec)
				{
					Power.fillAmount += 0.0008f;
					Stemna.fillAmount -= 0.001f;
				}
				// Power keeps rising only while the bar is at or below 0.9.
				if (animation_count >= 2 && !dec && Power.fillAmount <= 0.9f)
				{
					Power.fillAmount += 0.002f;
				}
			}
			if (animation_count < 1)
			{
				animation_count += 0.01f;
			}
			anim.SetFloat("Lift", animation_count);

			if (animation_count >= 1 && animation_count <= 2 && !dec)
			{
				animation_count += 0.006f;
			}

			if (animation_count >= 2 && animation_count <= 3 && !dec)
			{
				animation_count += 0.003f;
			}

			// The rise peaks just above 3.3, where dec flips and the count starts falling.
			if (animation_count >= 3 && animation_count < 3.5f && !dec)
			{
				animation_count += 0.002f;
				if (animation_count > 3.3)
				{
					dec = true;
				}
			}

			// Trace with dec set: at 2 or above, both subtractions give -0.103 per frame. Between
			// 0 and 1, the +0.01 above gives a net of -0.09. Below zero, the net stays at -0.09,
			// so the count keeps going negative after the loss.
			if (animation_count >= 2 && dec)
			{
				animation_count -= 0.003f;
			}
			if (animation_count >= 0 && dec)
			{
				animation_count -= 0.1f;
			}
			if (animation_count <= 0 && dec)
			{
				animation_count -= 0.1f;
			}
			// lose keeps loss from starting more than once.
			if (animation_count <= 0 && !lose)
			{
				StartCoroutine("loss");
				lose = true;
			}
		}
		else if (caseCalled == 6 && lifttart)
		{
			Debug.Log("case 6");

			if (!lose)
			{
				Stemna.fillAmount -= 0.0008f;
				if (animation_count <= 2 && !dec)
				{
					Power.fillAmount += 0.0004f;
					Stemna.fillAmount -= 0.001f;
				}
				if (animation_count >= 2 && !dec)
				{
					Power.fillAmount += 0.0003f;
				}
			}

			if (animation_count < 1)
			{
				animation_count += 0.003f;
			}
			anim.SetFloat("Lift", animation_count);
			if (animation_count >= 1 && animation_count <= 2.5f && !dec)
			{
				animation_count += 0.002f;
				// Peaks at 2.2 instead of 3.3, and drains by 0.002 plus 0.1 per frame above 1.5.
				if (animation_count >= 2.2f)
				{
					dec = true;
				}
			}
			if (animation_count >= 1.5f && dec)
			{
				animation_count -= 0.002f;
			}
			if (animation_count >= 0 && dec)
			{
				animation_count -= 0.1f;
			}
			if (animation_count <= 0 && dec)
			{
				animation_count -= 0.1f;
			}
			if (animation_count <= 0 && !lose)
			{
				StartCoroutine("loss");
				lose = true;
			}
		}
	}

	void LateUpdate()
	{


	}

	/// <summary>
	/// Makes the rod physical, snaps it back to its starting x and z at its current height, and
	/// reparents it to the AI object keeping its world pose. After 0.2 s it throws the rod with an
	/// impulse, after 1.5 s it plays the win animation, and after another 1.5 s it reports.
	/// </summary>
	public IEnumerator won()
	{
		rod.GetComponent<Rigidbody>().isKinematic = false;
		rod.GetComponent<liftingRod>().win = true;
		rod.transform.position = new Vector3(rodPosition.x, rod.transform.position.y, rodPosition.z);

		if (AI[0])
		{
			rod.transform.SetParent(GameObject.Find("AI").transform, true);
		}
		else if (AI[1])
		{
			rod.transform.SetParent(GameObject.Find("AI 2").transform, true);
		}
		else if (AI[2])
		{
			rod.transform.SetParent(GameObject.Find("AI 3").transform, true);
		}

		yield return new WaitForSeconds(0.2f);


		rod.GetComponent<Rigidbody>().AddForce(new Vector3(0f, -100f, 43f), ForceMode.Impulse);

		yield return new WaitForSeconds(1.5f);

		anim.Play("wining");

		yield return new WaitForSeconds(1.5f);
		// Each set flag calls complete with the win and lose values at this moment.
		if (AI[0])
		{

			man.complete(2, win, lose, AI_Name[0]);
		}
		if (AI[1])
		{

			man.complete(3, win, lose, AI_Name[1]);
		}
		if (AI[2])
		{

			man.complete(4, win, lose, AI_Name[2]);
		}
	}

	/// <summary>
	/// Like won, but without the impulse, and it reports 0.2 s after release while playing "Lose".
	/// </summary>
	public IEnumerator loss()
	{
		rod.GetComponent<Rigidbody>().isKinematic = false;
		rod.transform.position = new Vector3(rodPosition.x, rod.transform.position.y, rodPosition.z);
		if (AI[0])
		{
			rod.transform.SetParent(GameObject.Find("AI").transform, true);
		}

		else if (AI[1])
		{
			rod.transform.SetParent(GameObject.Find("AI 2").transform, true);
		}
		else if (AI[2])
		{
			rod.transform.SetParent(GameObject.Find("AI 3").transform, true);
		}


		if (rod.GetComponent<Rigidbody>() == null)
		{
			rod.AddComponent<Rigidbody>();
		}
		yield return new WaitForSeconds(0.2f);

		anim.Play("Lose");

		if (AI[0])
		{

			man.complete(2, win, lose, AI_Name[0]);
		}
		if (AI[1])
		{

			man.complete(3, win, lose, AI_Name[1]);
		}
		if (AI[2])
		{

			man.complete(4, win, lose, AI_Name[2]);
		}
	}

	/// <summary>
	/// Only activates plates and never deactivates any; checks indices 0 to 2 of each colour,
	/// mirroring both sides from man's left side.
	/// </summary>
	public void setWeight()
	{
		for (int i = 0; i < 3; i++)
		{
			if (man.leftSideGreen[i].activeSelf)
			{
				Debug.Log("man.leftSideGreen" + i + ": " + man.leftSideGreen[i].activeSelf);
				leftSideGreenAI[i].SetActive(true);
				rightSideGreenAI[i].SetActive(true);
			}
			if (man.leftSideRed[i].activeSelf)
			{
				Debug.Log("man.leftSideRed" + i + ": " + man.leftSideRed[i].activeSelf);
				leftSideRedAI[i].SetActive(true);
				rightSideRedAI[i].SetActive(true);
			}
			if (man.leftSideYellow[i].activeSelf)
			{
				Debug.Log("man.leftSideYellowAI" + i + ": " + man.leftSideYellow[i].activeSelf);

				leftSideYellowAI[i].SetActive(true);
				rightSideYellowAI[i].SetActive(true);
			}
		}
	}
}
