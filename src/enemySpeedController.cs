/*
 * Adjusts AI runners' speed relative to the hero. One second after start it records each AI's
 * max_count_AI minus 0.5 as a base. Every two seconds after that, it caps runners 14 or more units
 * ahead of the hero back to that base and raises runners behind the hero above it. The race flags
 * choose the AI or AIHurdle component.
 */
using UnityEngine;
using System.Collections;

public class enemySpeedController : MonoBehaviour {
	
	public bool HundredMeterRace;
	public bool HundredTenHurdleRace;
	public GameObject[] AI;
	public GameObject hero;
	/// <summary>
	/// Sized for three runners; entry i belongs to AI[i].
	/// </summary>
	public float [] AI_max_Speeds = new float[3];
	public float Timer = 0;


	// Use this for initialization
	void Start ()
	{

		StartCoroutine ("getMaxSpeeds");
	}

	IEnumerator getMaxSpeeds()
	{

		yield return new WaitForSeconds (1f);
		
		if (HundredMeterRace) 
		{
			for (int i=0 ; i<AI.Length ; i++)
			{
				// For example, a runner with max_count_AI 3 gets a base of 2.5.
				AI_max_Speeds[i] = (AI[i].GetComponent<AI>().max_count_AI) - 0.5f;
			}
		}
		else if (HundredTenHurdleRace) {
			for(int i=0;i<AI.Length;i++)
			{
				AI_max_Speeds[i] = (AI[i].GetComponent<AIHurdle>().max_count_AI) - 0.5f;
			}	
		}
	}


	IEnumerator MaxSpeedChanged()
	{
		yield return new WaitForSeconds (0f);
		
		if(HundredMeterRace)
		{
			for(  int i=0 ; i<AI.Length ; i++)
			{  
				// A runner 14+ units ahead and off its base goes back to base. A runner behind the
				// hero and at base rises by 0.4, for example from 2.5 to 2.9. Runners in between
				// are left alone.
				if(( AI[i].transform.position.x >= hero.transform.position.x + 14f ) &&  ( AI[i].GetComponent<AI>().max_count_AI != AI_max_Speeds[i] ) )
				{
					AI[i].GetComponent<AI>().max_count_AI = AI_max_Speeds[i];
				}
				else if(( AI[i].transform.position.x < hero.transform.position.x) && ( AI[i].GetComponent<AI>().max_count_AI == AI_max_Speeds[i]) )
				{
					AI[i].GetComponent<AI>().max_count_AI = AI_max_Speeds[i] + 0.4f;
				}
				
			}
		}

		if (HundredTenHurdleRace) 
		{
			for(  int i=0 ; i<AI.Length ; i++)
			{  
				if(( AI[i].transform.position.x >= hero.transform.position.x + 14f ) &&  ( AI[i].GetComponent<AIHurdle>().max_count_AI != AI_max_Speeds[i] ) )
				{
					// Hurdle runners are capped only while their current value is above 1.8.
					if (AI[i].GetComponent<AIHurdle>().max_count_AI > 1.8f)
					{
						AI[i].GetComponent<AIHurdle>().max_count_AI = AI_max_Speeds[i];	
					}
				}
				else if(( AI[i].transform.position.x < hero.transform.position.x) && ( AI[i].GetComponent<AIHurdle>().max_count_AI == AI_max_Speeds[i]) )
				{
					AI[i].GetComponent<AIHurdle>().max_count_AI = AI[i].GetComponent<AIHurdle>().max_count_AI + 0.3f;

				}			
			}
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Timer = Timer + Time.deltaTime;
		
		if(Timer >= 2f)
		{
			Timer = 0;
			StartCoroutine (MaxSpeedChanged());
		}
	
	}
}
