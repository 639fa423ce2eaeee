/*
 * Drives a javelin in flight and reports how its throw ended. Each physics step it adds extra
 * gravity, turns the javelin to face along its velocity and, while the manager's camFollow is off
 * and camStop is unset, moves the shared JavCam position after it. Trigger contacts decide the
 * result: "ScoresStart" records the start point, and "end" or "Faul" freeze the body and report
 * through PopUpCall to JTController.complete. Both results need canfoul, which only the ColliderOn
 * coroutine sets, and MethodCalled lets only the first result through.
 */
using UnityEngine;
using System.Collections;

public class JavScript : MonoBehaviour
{
	public JTController man;
	public JavCam javCamera;
	public bool camStop; 
    public bool win = false;
	public bool foul = false;
	public bool MethodCalled;
	public bool ScoreCountStart;
	public bool StartCamMove;
    public bool AI;
	public string Name;
	public Vector3 DistanceStart;
	public Vector3 DistanceEnd;
	public float coverdDistance;
	public float heroDistance;
	public bool canfoul;
    public GameObject[] Players;
    public int id;
    public bool HeroWinCheck;
    public AudioSource CollideSound;
    void start()
    {
		canfoul= false;
		if (!gameObject.GetComponent<Rigidbody>())
        {
            gameObject.AddComponent<Rigidbody>();
        }  
    }
    void FixedUpdate()
    {
        if (!gameObject.GetComponent<Rigidbody>())
        {
            gameObject.AddComponent<Rigidbody>();
        }

        // Looking at the point one velocity step ahead keeps the javelin's forward axis along its
        // flight path.
        transform.LookAt(transform.position + GetComponent<Rigidbody>().velocity);
        // Adding 40 times gravity as a force every step makes the arc drop much faster than plain
        // gravity.
        GetComponent<Rigidbody>().AddForce(40f * Physics.gravity);
		if(man.camFollow == false)
		{
			if (camStop == false) 
			{
                JavCam.cameraPosition.x = transform.position.x;
                // The camera follows the javelin's x exactly but sits 200 units below it.
                JavCam.cameraPosition.y = transform.position.y-200;
            }
        }
	}
    public void PopUpCall()
    {
        // The slots are checked in order and the first active one decides id and Name; if none is
        // active, both keep their previous values.
        if (Players[0].activeSelf)
        {
            if (GameDirector.instance.Practice)
            {
                id = 4;

                Name = Players[0].GetComponent<heroJavelinThrow>().Name;
                HeroWinCheck = true;
                heroDistance = coverdDistance;
            }
            else
            {
                id = 4;
                Name = Players[0].GetComponent<heroJavelinThrow>().Name;
                HeroWinCheck = true;
                heroDistance = coverdDistance;
            }
        }
        else if(Players[1].activeSelf)
        {
            id = 2;
            Name = Players[1].GetComponent<JavlinAIScript>().AI_Name;
            HeroWinCheck = false;
        }
        else if(Players[2].activeSelf)
        {
            id = 3;
            Name = Players[2].GetComponent<JavlinAIScript>().AI_Name;
            HeroWinCheck = false;
        }
        else if (Players[3].activeSelf)
        {
            id = 4;
            Name = Players[3].GetComponent<JavlinAIScript>().AI_Name;
            HeroWinCheck = false;
        }

        // After a foul coverdDistance is not recalculated, so it carries whatever value it already
        // held.
        man.complete(id, win, foul, Name,coverdDistance,HeroWinCheck);
    }

    private void distanceCalculate()
	{
		// Only the x travel counts; with start x 0 and end x -670, travelX is -670 and coverdDistance
		// is -10 * (-670 / 335) = 20.
		float travelX = DistanceEnd.x - DistanceStart.x; 
		coverdDistance = -10 * (travelX / 335);
	}

    private void OnTriggerEnter(Collider other)
    {
        // Only the first "ScoresStart" contact sets the start point until a landing resets
        // ScoreCountStart.
        if (other.gameObject.tag == "ScoresStart")
		{	
            if(ScoreCountStart == false)
			{	
				ScoreCountStart = true;
				DistanceStart = this.gameObject.transform.position;
			}
		}

        if (other.gameObject.tag == "end" && MethodCalled == false && canfoul == true)
        {
            CollideSound.Play();
			DistanceEnd = this.gameObject.transform.position;
			distanceCalculate();
			ScoreCountStart = false;
			MethodCalled = true; 
			camStop = true;
			// Making the body kinematic stops the physics, so the javelin stays where it landed.
			this.GetComponent<Rigidbody>().isKinematic = true;
			foul = false;
			win = true;
			PopUpCall();
			javCamera.CamClose();
        }

        if (other.gameObject.tag == "Faul" && MethodCalled == false && canfoul == true)
        {
            MethodCalled = true; 
			camStop = true;
			this.GetComponent<Rigidbody>().isKinematic = true;
			foul = true;
			win = false;
			PopUpCall();
        }
    }

	private void OnTriggerExit(Collider other)
	{
		// Leaving the foul area before any result starts the 0.5 s delay that sets canfoul.
		if (other.gameObject.tag == "Faul" && MethodCalled == false)
		{
            StartCoroutine("ColliderOn");
        }
	}

	IEnumerator ColliderOn()
	{
		yield return new WaitForSeconds(0.5f);
		canfoul =true;
	}
}
