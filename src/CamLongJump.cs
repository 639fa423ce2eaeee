/*
 * Camera for the long jump, shared by the hero and three AI jumpers. InitialPoint resets it for a
 * new attempt. LateUpdate follows the hero while isHero is set: a side view while running,
 * SlowCameraPos during slow motion, and the RaceEnd view after JumpCam. Otherwise it follows the
 * AI chosen by AICount.
 */
using UnityEngine;

public class CamLongJump : MonoBehaviour
{
    public GameObject Hero, Manager;
    public GameObject[] AI;
    public float y, z;
    public float RunningCamDistance = 2f, EndCamDistance = 10f;
    float CamDistance = 2f;
    public Transform RunningCameraPos, SlowCameraPos, StartCameraPos, RaceEnd;
    public bool CamShift, DistanceAdd;
    public int AICount;
    public bool AICheck;
    // Use this for initialization
    private void Awake()
    {
        AICount = 0;
        // y and z keep the camera's scene height and depth, read once, for every later attempt.
        y = transform.position.y;
        z = transform.position.z;
        InitialPoint(0);
    }

    private void OnDisable()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void InitialPoint(int num)
    {
        // Any positive num moves to the next AI, capped at 2; calls with 1, 1, 1 give AICount 1,
        // 2, 2. AICount indexes AI, so it must stay below that array's length.
        if (num > 0 && AICount < 2)
            AICount++;
        Debug.Log("AI Count " + AICount);

        CamDistance = RunningCamDistance;
        // Clearing gameStart stops LateUpdate from following until the manager sets it again.
        Manager.GetComponent<LongJumpManager>().gameStart = false;
        // Lets the one-time RaceEnd snap fire again on the next attempt.
        CamShift = false;

        transform.position = StartCameraPos.transform.position;
        transform.rotation = StartCameraPos.transform.rotation;
        Hero.GetComponent<HeroLongJumpScript>().JumpCam = false;
        // Three AI entries are read directly, so AI needs at least three elements, each with
        // LongJumpAI.
        AI[0].GetComponent<LongJumpAI>().AIjumpCam = false;
        AI[1].GetComponent<LongJumpAI>().AIjumpCam = false;
        AI[2].GetComponent<LongJumpAI>().AIjumpCam = false;
        Debug.Log("the finction called");
    }
    void LateUpdate()
    {
        if (Hero.GetComponent<HeroLongJumpScript>().isHero == true)
        {
            // Running follow: only x tracks the hero, while height and depth stay at the saved y
            // and z.
            if (Manager.GetComponent<LongJumpManager>().gameStart == true && Hero.GetComponent<HeroLongJumpScript>().SlowMo == false && Hero.GetComponent<HeroLongJumpScript>().gamePause == false)
            {
                if (DistanceAdd == true)
                {
                    transform.position = new Vector3(Hero.transform.position.x, y, z);
                }
                else
                {
                    transform.position = new Vector3(Hero.transform.position.x, y, z);
                }
            }
            else if (Manager.GetComponent<LongJumpManager>().gameStart == true && Hero.GetComponent<HeroLongJumpScript>().SlowMo == true)
            {
                if (transform != SlowCameraPos)
                {
                    // Slow motion takes SlowCameraPos's height and rotation, 10 units further
                    // along z, still tracking the hero's x.
                    transform.position = new Vector3(Hero.transform.position.x, SlowCameraPos.position.y, SlowCameraPos.position.z + 10f);
                    transform.rotation = SlowCameraPos.transform.rotation;
                }
                else
                {
                    transform.position = new Vector3(Hero.transform.position.x, y, z);
                }
            }

            // Snaps once to the RaceEnd view after the jump, and only outside slow motion;
            // CamShift blocks repeats until InitialPoint clears it.
            if (Hero.GetComponent<HeroLongJumpScript>().JumpCam == true && CamShift == false && Hero.GetComponent<HeroLongJumpScript>().SlowMo == false)
            {
                transform.position = new Vector3(RaceEnd.position.x + CamDistance, RaceEnd.position.y, RaceEnd.position.z);
                transform.rotation = RaceEnd.rotation;
                CamShift = true;
                CamDistance = EndCamDistance;
            }
            if (Hero.GetComponent<HeroLongJumpScript>().JumpCam == true)
            {
                // Then trails the hero at EndCamDistance ahead, keeping RaceEnd's height and
                // depth.
                transform.position = new Vector3(Hero.transform.position.x + CamDistance, RaceEnd.position.y, RaceEnd.position.z);
            }
        }
        else if (AI[AICount].GetComponent<LongJumpAI>().AI[AICount] == true && Manager.GetComponent<LongJumpManager>().gameStart == true)
        {
            // Runs only when that AI's flag at index AICount is set and the game has started. It
            // tracks the AI's x at the saved height, with depth from SlowCameraPos plus 10.
            if (DistanceAdd == true)
            {
                transform.position = new Vector3(AI[AICount].transform.position.x, y, SlowCameraPos.position.z + 10f);
            }
            else
            {
                transform.position = new Vector3(AI[AICount].transform.position.x, y, SlowCameraPos.position.z + 10f);
            }
        }
    }
}
