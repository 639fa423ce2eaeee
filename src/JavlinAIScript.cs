/*
 * Runs a computer thrower from run-up to release. Start picks a name from the first set AI flag,
 * holds the javelin in the hand with its JavScript off, reads the skill for the selected team and
 * next game, and from it picks a target speed, a launch multiplier and a random angle. Update
 * ramps the run speed, fills the angle bar and moves the runner until the throw. A "Throw" trigger
 * calls javThrow, whose coroutine releases the javelin and switches cameras. A "Faul" trigger
 * before the throw reports a foul to JTController directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JavlinAIScript : MonoBehaviour
{
	public float animation_count_AI ;
	public float AI_Speed;
	public bool IsGrounded;
	public float Angle_Count_AI;
	public GameObject AngleBar;
	public GameObject[] AI_Throw_Collider;
	public float AngleSpeed;
	public Image SpeedBar;
	public JTController manager;
	public Animator anim;
	public bool[] AI;
	public string AI_Name;
	public int CaseJump;
	public bool jump;
	public bool foul = false;
	public GameObject[] javilin;
	public GameObject hand;
	public Camera[] cams;
	public bool javilinThrow;
	private bool win =false;
	public float max_count;
	public float min_count;
	public float multiplier;
	public float AILossGames;
	public float AIwonGames;
  
  
	void Start()
	{
		
		if(AI[0])
		{
			AI_Name= "Fox";
		}
		else if(AI[1])
		{
			AI_Name= "Jack";
		}
		else if(AI[2])
		{
			AI_Name= "Hammer";
		}
		
        javilin[0].transform.SetParent(hand.transform);
        javilin[0].GetComponent<JavScript>().enabled = false;
        manager.camFollow = true;
        anim = GetComponent<Animator>();
        AngleBar.GetComponent<Animator>().SetFloat("angle", 0);
        IsGrounded = true;
        
        // The stored lost value is halved, so 6 recorded losses give AILossGames 3.
        AILossGames = GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id)/2;
        AIwonGames = GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        max_count = GameDirector.instance.GameStateManager.GetGameSkill( GameDirector.instance.SelectedTeam.id,GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
         // The speed range is one unit below the skill: skill 5 gives min_count 4, and the float
         // Random.Range then picks AI_Speed anywhere from 4 to 5.
         min_count = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1;
        
        // The integer Random.Range excludes 60, so the angle is a whole number from 30 to 59.
        Angle_Count_AI = Random.Range(30, 60);
        Debug.Log("AI maxcount: " +max_count);
        AI_Speed = Random.Range(min_count, max_count);
        
        // Lower skill gets a larger multiplier, which offsets its lower speed: skill 5 uses 160,
        // so a speed of 4.5 launches at 720. For skills outside 2 to 10, multiplier keeps its
        // existing value.
        if (max_count == 2)
        {
            multiplier = 260;
        }
        else if (max_count == 3)
        {
            multiplier = 220;
        }
        else if (max_count == 4)
        {
            multiplier = 180;
        }
        else if (max_count == 5)
        {
            multiplier = 160;
        }
        else if (max_count == 6)
        {
            multiplier = 150;
        }
        else if (max_count == 7)
        {
            multiplier = 135;
        }
        else if (max_count == 8)
        {
            multiplier = 123;
        }
        else if (max_count == 9)
        {
            multiplier = 115;
        }
        else if (max_count == 10)
        {
            multiplier = 110;
        }
        
        
        // The integer Random.Range excludes 3, so CaseJump is 1 or 2, and either way
        // AI_Throw_Collider[0] is turned on.
        CaseJump = Random.Range(1, 3);
        switch (CaseJump)
        {
            case 1:
                Debug.Log("case 1");
                AI_Throw_Collider[0].SetActive(true);

                break;

            case 2:
                Debug.Log("case 2");
                AI_Throw_Collider[0].SetActive(true);

                break;
            case 3:
                Debug.Log("case 3");
                AI_Throw_Collider[0].SetActive(false);
                break;
            case 4:
                Debug.Log("case 4");
                AI_Throw_Collider[1].SetActive(true);
                break;
        }
    }

	

	void Update()
	{
		// This ramp runs every frame even before gameStart, so the thrower already has speed up to
		// about min_count when the race begins; the steps below then take it to AI_Speed.
		if (animation_count_AI <= min_count)
            animation_count_AI = animation_count_AI + (max_count / 15);

        if (manager.camFollow == true)
        {
            // While the runner is followed, the camera x stays 3.2 units ahead of it.
            cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
        }
        if (manager.gameStart == true)
        {
            if (animation_count_AI <= AI_Speed)
            {
                animation_count_AI = animation_count_AI + 0.1f;
            }

            // AngleSpeed climbs in 0.1 steps until it passes a tenth of the angle, so an angle of
            // 45 stops it near 4.6.
            if (AngleSpeed <= Angle_Count_AI / 10)
            {
                AngleSpeed = AngleSpeed + 0.1f;
                AngleBar.GetComponent<Animator>().SetFloat("angle", AngleSpeed);


            }

            if (javilinThrow == false)
            {
                // This moves a fixed amount each frame, not scaled by frame time, so run speed
                // depends on frame rate.
                transform.Translate(Vector3.back * animation_count_AI * 2);
                anim.SetFloat("jog", animation_count_AI);
            }
        }
    }
    public void javThrow()
	{
        StartCoroutine("javlinThrow");
        // The flag is set at once so Update stops moving the runner while the coroutine waits.
        javilinThrow = true;
        anim.Play("Javelin_throw");
    }

	IEnumerator javlinThrow()
    {
        // The 0.2 s wait lets the throw animation reach its release before the javelin is let go.
        yield return new WaitForSeconds(0.2f);
        if (foul == false)
        {
            javilin[0].GetComponent<JavScript>().enabled = true;
        }
        else
        {
            javilin[0].GetComponent<JavScript>().enabled = false;
        }
      
        Debug.Log("(ANGLE) y_val: " + Angle_Count_AI);
        // The javelin gets its Rigidbody here, at release, after riding in the hand without one.
        javilin[0].AddComponent<Rigidbody>();
        javilin[0].transform.SetParent(gameObject.transform);
        javilin[0].transform.eulerAngles = new Vector3(354.3f, 274.5f, 0);
        
        float angle = 0.0f;
        Vector3 axis = Vector3.zero;
        transform.rotation.ToAngleAxis(out angle, out axis);
        Debug.Log("true");
        // Turning Vector3.left by the angle about Vector3.back tilts it upward: 45 degrees gives
        // about (-0.71, 0.71, 0).
        Vector3 dir = Quaternion.AngleAxis(Angle_Count_AI, Vector3.back) * Vector3.left;
        javilin[0].GetComponent<Rigidbody>().velocity = dir * animation_count_AI * multiplier;
      
        cams[1].GetComponent<JavCam>().ResetState();

        // Only angles above 30 get the steeper 26-degree look-down, so an angle of exactly 30 uses
        // 20.
        if(Angle_Count_AI > 30)
        {
            cams[1].transform.eulerAngles = new Vector3(26f, cams[1].transform.eulerAngles.y, cams[1].transform.eulerAngles.z);
            cams[1].GetComponent<JavCam>().LookDownValue = 26f;
        }
        else
        {
            cams[1].transform.eulerAngles = new Vector3(20f, cams[1].transform.eulerAngles.y, cams[1].transform.eulerAngles.z);
            cams[1].GetComponent<JavCam>().LookDownValue = 20f;
        }

        cams[0].enabled = false;
        cams[1].enabled = true;
        // Turning camFollow off stops this script's camera tracking and is the condition JavScript
        // checks on its JTController before it moves the camera.
        manager.camFollow = false;
    }

    public void PopUpCall(bool winCall, bool foulCall, string nameCall)
    {
        javilin[0].GetComponent<JavScript>().enabled = false;
        int idAI = 0;
 
        
        // The ids 2, 3 and 4 match the ones JavScript gives its AI player slots; a foul reports a
        // distance of 0 and no hero win.
        if (AI[0])
        {
            idAI = 2;
        }
        else if (AI[1])
        {
            idAI = 3;
        }
        else
        {
            idAI = 4;
        }

        manager.complete(idAI, winCall, foulCall, nameCall,0f,false);
    }

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log("colider Hit");
		
		// A foul only counts before the throw; setting javilinThrow stops the run and blocks a
		// second report.
		if (other.gameObject.tag == "Faul"&& javilinThrow == false)
		{
            manager.skipButton.SetActive(false);
			javilinThrow = true;

			foul = true;
			win = false;
			PopUpCall(win, foul, AI_Name);
		}

		if (other.gameObject.tag == "Throw")
		{
		   manager.skipButton.SetActive(false);
		   javilinThrow =true;
		   javThrow();
		}
	}
}
