/*
 * Plays a randomly chosen Animator state at a random speed, then waits a random whole number of
 * seconds before choosing again.
 */
using UnityEngine;

public class SittingCrowd : MonoBehaviour {

	Animator anim;
	public float time;
	public int maxTime;
	public int animationNo;

	void Start() {
		anim = GetComponent<Animator>();
		maxTime = Random.Range (1,8);

		
	
	}
	
	// Update is called once per frame
	void Update () {

		time += Time.deltaTime;


		if(time >= maxTime)
		{
			random_number ();

		}
	}
	public void random_number()
	{

		// Integer Random.Range excludes its upper bound, so this is 1, 2 or 3 and exactly one
		// branch below runs.
		animationNo = Random.Range (1,4);
		
		if(animationNo == 1)
		{
			 
			anim.Play("Idle");
			anim.speed = Random.Range (0.2f,1.5f);

		}
		
		if(animationNo == 2)
		{
			
			anim.Play("Clapping");
			anim.speed = Random.Range (0.4f,2.5f);
		}
		
		if(animationNo == 3)
		{

			anim.Play("Chearing");
			anim.speed = Random.Range (0.4f,2.5f);
		}
		time = 0;
		maxTime = Random.Range(1,8);

	}
	
	
}
