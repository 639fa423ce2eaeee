/*
 * Moves the camera every frame from the shared static cameraPosition, which the runner scripts
 * fill with their own x plus 3.2. One of four modes is chosen by flags, checked in the order
 * javelin, swimming, disk, then the default, which follows on x only. In swimming mode, once the
 * swim manager reports GameEnd, the camera stops following. One second later it takes the pose and
 * field of view of CamTransforms. Start has to run before Update, because it records the fixed y
 * and z and resets the shared position.
 */
using UnityEngine;
using System.Collections;

public class cameraFollow : MonoBehaviour {
	
	/// <summary>
	/// Set once the swim end has been handled. It blocks both swimming branches, so CamChange
	/// starts only once and the follow stays frozen.
	/// </summary>
	private bool FunctionCalled;
	/// <summary>
	/// Static, so it outlives a scene load, and Start zeroes it so a new scene does not begin from
	/// the last runner's x. cuberace, cubyHurdle_2 and cuby_22manager.raceStart write its x.
	/// </summary>
	public static Vector2 cameraPosition = new Vector2(0f, 0f);
	public GameObject Man;
	public GameObject CamTransforms;
	/// <summary>
	/// Position of CamTransforms at Start, not of the camera; startPos moves the camera there.
	/// </summary>
	private Vector3 StartPos;
	public bool cameraJavlin;
	public bool cameraSwimming;
	public bool cameraDisk;
	public bool CamNotFollow;
	private float y;
	private float z;
	// Use this for initialization
	void Start () 
	{
		cameraPosition = new Vector2(0f,0f);
		// The default mode keeps these start values, so only x follows the runner.
		y = transform.position.y;
		z = transform.position.z;
		if (cameraSwimming == true) 
		{
			// In swimming mode the inspector value of Man is replaced by the object named
			// SwimManager, whose swimMenager component Update reads every frame.
			Man = GameObject.Find("SwimManager");
		}
		StartPos = CamTransforms.transform.position;
	}

	void CamChange()
	{
		StartCoroutine("SwimEnd");
	}

	IEnumerator SwimEnd()
	{
		// WaitForSeconds runs on scaled time, so a time scale of 0 would hold the switch back.
		yield return new WaitForSeconds(1f);
		gameObject.transform.position = CamTransforms.transform.position;
		gameObject.transform.rotation = CamTransforms.transform.rotation;
		// CamTransforms needs a Camera component for its field of view to be copied.
		GetComponent<Camera>().fieldOfView = CamTransforms.GetComponent<Camera>().fieldOfView;
	}

	public void startPos()
	{
		transform.position = StartPos;
	}
	// Update is called once per frame
	void Update () 
	{
		if (cameraJavlin) 
		{
			if(CamNotFollow == false)
			{
				// Example: cameraPosition (10, 0) puts the camera at (12, 900, 2384); with
				// CamNotFollow set it stays where it is.
				transform.position = new Vector3(cameraPosition.x + 2f, cameraPosition.y + 900f,2384f);
			}
		}
		else if (cameraSwimming) 
		{
			// Once FunctionCalled is true neither branch runs, so the follow ends and the pose set
			// by SwimEnd is kept.
			if(Man.GetComponent <swimMenager>().GameEnd == true && FunctionCalled == false)
			{
				FunctionCalled = true;
				CamChange();
			}
			else if (Man.GetComponent <swimMenager>().GameEnd == false && FunctionCalled == false)
			{
				transform.position = new Vector3(cameraPosition.x + 810.8f, 271f, 111f);
			}
		}
		else if (cameraDisk) 
		{
			// Disk mode follows both axes with fixed offsets and keeps the start z.
			transform.position = new Vector3(cameraPosition.x - 29f, cameraPosition.y + 522f, z);
		}
		else
		{
			// Example: cuberace at x = 10 writes 13.2, so the camera goes to x = 15.2 at its start
			// height and depth.
			if(!CamNotFollow)transform.position = new Vector3(cameraPosition.x + 2f, y, z);
		}
	}
}
