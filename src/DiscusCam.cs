/*
 * Camera for the discus, driven by an Animator until a throw. Start restarts the Animator at Idle
 * and hooks DiskCam to the hero's ThroughEvent. After 2 s it starts the CameraMove animation.
 * DiskCam turns the Animator off and moves to RunningCameraPos once the active thrower has
 * released. FixedUpdate then holds ThrowCameraPos before the release and follows the thrown disc
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiscusCam : MonoBehaviour
{
    public GameObject Hero, Manager;
    public GameObject[] Disks;
    public GameObject[] AIDiscuss;
    public float y, z;
    float CamDistance = 2f;
    public float RunningCamDistance = 200f;
    public Transform ThrowCameraPos, RunningCameraPos;
    public bool CamShift, DistanceAdd;
    public int AICount;
    public bool AICheck;
    // Use this for initialization
    void Start()
    {
        RunningCamDistance = 200f;
        AICount = 0;
        InitialPoint(0);

        // DiskCam is reached only through the hero's ThroughEvent.
        Hero.GetComponent<DiskHero>().ThroughEvent += DiskCam;
        StartCoroutine(GameStart());
    }
    IEnumerator GameStart()
    {
        yield return new WaitForSeconds(2f);
        // GetInt gives 0 for a missing key, so the camera moves unless tutorial_foul is exactly 1.
        if(PlayerPrefs.GetInt("tutorial_foul") != 1)
        {
            MoveCam();
        }
    }
    void MoveCam()
    {
        GetComponent<Animator>().SetBool("CameraMove", true);
    }
    void AIMoveCam()
    {
        GetComponent<Animator>().SetBool("CameraMove", true);
    }
    public void InitialPoint(int num)
    {
        // Moves to the next AI thrower, capped at 2. The AI branch reads Disks[AICount + 1], so at
        // AICount 2 Disks needs four entries.
        if (num > 0 && AICount < 2)
            AICount++;
        Debug.Log("AI Count " + AICount);

        CamDistance = RunningCamDistance;
        Debug.Log("the finction called");
        // Restarts at Idle and turns the Animator back on, since DiskCam switches it off.
        GetComponent<Animator>().Play("Idle");
        GetComponent<Animator>().enabled = true;
    }
    public void  DiskCam()
    {
        CamShift = true;
        if (Hero.GetComponent<DiskHero>().IsHero == true)
        {
            if (Hero.GetComponent<DiskHero>().DiscThrow == true)
            {
                GetComponent<Animator>().SetBool("CameraMove", false);
                // The Animator is turned off so it cannot overwrite the rotation and position set
                // by hand next.
                GetComponent<Animator>().enabled = false;
                transform.rotation = RunningCameraPos.rotation;
                transform.position = RunningCameraPos.position;
            }
        }
        else if (AIDiscuss[AICount].GetComponent<DiskAIScript>().IsAI == true)
        {
            if (AIDiscuss[AICount].GetComponent<DiskAIScript>().DiscThrow == true)
            {
                GetComponent<Animator>().SetBool("CameraMove", false);
                GetComponent<Animator>().enabled = false;
                transform.rotation = RunningCameraPos.rotation;
                transform.position = RunningCameraPos.position;
            }
        }
    }
    void FixedUpdate()
    {
        if (Hero.GetComponent<DiskHero>().IsHero == true)
        {
            // Before release, the camera is pinned at ThrowCameraPos.
            if (CamShift == true && Hero.GetComponent<DiskHero>().DiscThrow == false)
            {
                transform.position = new Vector3(ThrowCameraPos.position.x, ThrowCameraPos.position.y, ThrowCameraPos.position.z);
            }
            else if (CamShift == true && Hero.GetComponent<DiskHero>().DiscThrow == true)
            {
                // The camera takes the anchor's position before the anchor is moved, so it lags
                // the disc by one physics step.
                transform.position = RunningCameraPos.position;
                // The anchor Transform itself is moved to 200 behind and 100 above the hero's
                // disc. If that disc is inactive or a foul, the anchor stays where it was last
                // placed.
                if (Disks[0].activeSelf == true && Disks[0].GetComponent<disk>().foul == false)
                {
                    RunningCameraPos.position = new Vector3(Disks[0].transform.position.x - RunningCamDistance, Disks[0].transform.position.y + 100, RunningCameraPos.position.z);
                }

            }
        }
        // Not an else, so if both the hero and AI flags are set, this branch runs last and wins.
        if (AIDiscuss[AICount].GetComponent<DiskAIScript>().IsAI == true)
        {
            if (CamShift == true && AIDiscuss[AICount].GetComponent<DiskAIScript>().DiscThrow == false)
            {
                transform.position = new Vector3(ThrowCameraPos.position.x, ThrowCameraPos.position.y, ThrowCameraPos.position.z);
            }
            else if (CamShift == true && AIDiscuss[AICount].GetComponent<DiskAIScript>().DiscThrow == true)
            {
                // The AI disc is followed with fixed offsets of 200 and 100, without moving
                // RunningCameraPos.
                transform.position = new Vector3(Disks[AICount + 1].transform.position.x - 200, Disks[AICount + 1].transform.position.y + 100, RunningCameraPos.position.z);
            }
        }
    }
}
