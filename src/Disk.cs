/*
 * Tracks one thrown disc, for the hero or one of three AIs, from release to its first landing. A
 * "ScoresStart" trigger records the start position, and Update pulls the disc down with extra
 * force. The first collision with a "Faul"-tagged object, the Platform or the Ground damps the
 * body and reports the throw to DiskManager.complete with that thrower's slot and name. Only the
 * Ground landing measures distance. Each AI landing also counts once toward DiscusCam.AICount
 * while that count is below 2.
 */
using UnityEngine;
using System.Collections.Generic;  //for accesing lists 

public class disk : MonoBehaviour {


	/// <summary>
	/// One-shot guard: whichever of the three landing cases fires first handles the throw, and
	/// later collisions are ignored.
	/// </summary>
	public bool functionCalled;

	public float floatingDistance;
	public int DistanceCoverd;
	public DiskManager man;

	// To declare which character is AI or player
	public bool AI1, AI2, AI3, IsAI;

	// To check if is foul or not
	public bool foul;

	public float Scores;

	public Vector3 DistanceStart, DistanceEnd;

	public float coverdDistance;
    /// <summary>
    /// Keeps each AI disc from raising DiscusCam.AICount more than once.
    /// </summary>
    bool AIChangeCheck;
    public GameObject Cam;
		
	void Start () {
        // The camera is looked up by object name, so an object named exactly "MainCamera" with a
        // DiscusCam component must exist before any landing.
        Cam = GameObject.Find("MainCamera");
		foul = false;
	}


	void Update () {
		
		// Adds fifty times gravity as a force on every frame the disc has a Rigidbody, on top of
		// the engine's own gravity. The force is applied once per rendered frame rather than per
		// physics step.
		if(gameObject.GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().AddForce (50f* Physics.gravity);



		}
		
	}

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "ScoresStart") {

            // Start point for distanceCalculate. It is set on every entry into a "ScoresStart"
            // trigger, so the last entry counts.
            DistanceStart = transform.position;
            Debug.Log("Start Distance");
        }

    }

    void OnCollisionEnter(Collision coll){
		if (coll.gameObject.tag == "Faul") {
            if (!functionCalled)
            {
                functionCalled = true;
                foul = true;
                // On landing on a foul object the disc is cut to a small fixed drift and made
                // heavy so it stays near where it hit, and foul is raised.
                GetComponent<Rigidbody>().angularVelocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().mass = 10;

                // The slot flags map to manager ids 2, 3 and 4 and to Players indices 1, 2 and 3.
                // With no flag set the disc is the hero's, using id 1 and Players[0], and its
                // distance is also stored on the manager.
                if (AI1)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    // AICount rises only while it is below 2, so at most two AI landings are
                    // counted.
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;
                            AIChangeCheck = true;
                        }
                    }
                    // Passes coverdDistance as it stands, since this branch does not run
                    // distanceCalculate.
                    man.complete(2, false, true, man.Players[1].GetComponent<DiskAIScript>().name, false, coverdDistance);


                }
                else if (AI2)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(3, false, true, man.Players[2].GetComponent<DiskAIScript>().name, false, coverdDistance);

                }
                else if (AI3)
                {

                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(4, false, true, man.Players[3].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else
                {
                    man.playerDistance = coverdDistance;
                    man.complete(1, false, true, man.Players[0].GetComponent<DiskHero>().name, false, coverdDistance);

                }
            }
        }

		// A Platform landing follows the foul path and passes the same flags to complete, but
		// leaves foul false.
		if (coll.gameObject.name == "Platform") {
            if (!functionCalled)
            {
                functionCalled = true;
                GetComponent<Rigidbody>().angularVelocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().mass = 10;
                Debug.Log("calling this function");

                if (AI1)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = aiCount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(2, false, true, man.Players[1].GetComponent<DiskAIScript>().name, false, coverdDistance);

                }
                else if (AI2)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(3, false, true, man.Players[2].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else if (AI3)
                { int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;
                            AIChangeCheck = true;
                        }
                    }
                    man.complete(4, false, true, man.Players[3].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else
                {
                    man.playerDistance = coverdDistance;
                    man.complete(1, false, true, man.Players[0].GetComponent<DiskHero>().name, false, coverdDistance);

                }
            }
		}

		// Only a Ground landing records the end point and computes the distance before reporting,
		// and it passes the reversed flag pair to complete.
		if (coll.gameObject.name == "Ground") {

            if (!functionCalled)
            {
                DistanceEnd = transform.position;
                distanceCalculate();
                functionCalled = true;
                GetComponent<Rigidbody>().angularVelocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
                GetComponent<Rigidbody>().mass = 10;
                Debug.Log("calling this function");

                if (AI1)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(2, true, false, man.Players[1].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else if (AI2)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;

                            AIChangeCheck = true;
                        }
                    }
                    man.complete(3, true, false, man.Players[2].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else if (AI3)
                {
                    int aiCount = Cam.GetComponent<DiscusCam>().AICount;
                    if (aiCount < 2 && AIChangeCheck == false)
                    {
                        if (AI1 || AI2 || AI3)
                        {
                            Cam.GetComponent<DiscusCam>().AICount = Cam.GetComponent<DiscusCam>().AICount + 1;
                            AIChangeCheck = true;
                        }
                    }
                    man.complete(4, true, false, man.Players[3].GetComponent<DiskAIScript>().name, false, coverdDistance);
                }
                else
                {
                    man.playerDistance = coverdDistance;
                    // The hero's Ground landing is the only call that passes true as the fifth
                    // argument.
                    man.complete(1, true, false, man.Players[0].GetComponent<DiskHero>().name, true, coverdDistance);

                }
            }
			
		}

	}

    void distanceCalculate()
    {
        // Subtracts the x magnitudes, so travel away from x = 0 in either direction comes out
        // positive.
        float difference = Mathf.Abs(DistanceEnd.x) - Mathf.Abs(DistanceStart.x);
        Debug.Log("starting distance Count x: " + DistanceStart.x);
        Debug.Log("ending distance Count x: " + DistanceEnd.x);
        Debug.Log("Coverd distance Count x: " + difference);
        // Scales by 10/335. A start x of -100 and an end x of -435 give a difference of 335 and a
        // distance of 10.
        coverdDistance = 10 * (difference / 335);
        Debug.Log("Actual Coverd distance Count : " + coverdDistance);
    }

	
}
