/*
 * Camera for the 100 m race. It starts at StartCameraPos and glides toward EndCameraPos while
 * raceManager's camStart is set. Once the hero runs, it follows the hero's x at a saved height and
 * depth. At RaceEnd it jumps once to the RaceEnd view, then keeps CamDistance ahead of the hero.
 */
using UnityEngine;

public class Cam100MRace : MonoBehaviour
{
    public GameObject Hero, Manager;
    public float y, z;
    float CamDistance = 2f;
    public float RunningCamDistance = 2f, EndCamDistance = 10f;
    public Transform EndCameraPos, StartCameraPos,RaceEnd;
    public bool CamShift, DistanceAdd;
  

    // Use this for initialization
    void Start()
    {
        CamDistance = RunningCamDistance;
        // Saved from the scene placement before the move to StartCameraPos; the running follow
        // uses these.
        y = transform.position.y;
        z = transform.position.z;
        transform.position = StartCameraPos.transform.position;
        transform.rotation = StartCameraPos.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetComponent<raceManager>().camStart == true)
        {

            // Fixed steps of 0.7 degrees and 0.1 units per frame, so the glide speed depends on
            // frame rate.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, EndCameraPos.transform.rotation, 0.7f);
            transform.position = Vector3.MoveTowards(transform.position, EndCameraPos.transform.position, 0.1f);
        }

    }
    void LateUpdate()
    {
        if (Hero.GetComponent<playerRunRace>().gameStart == true)//this is part of Following player Cam
        {
            // Clearing camStart stops the Update glide from fighting the follow position.
            Manager.GetComponent<raceManager>().camStart = false;

            if (DistanceAdd == true)
            {
                transform.position = new Vector3(Hero.transform.position.x + CamDistance, y, z);
            }
            else
            {     
                transform.position = new Vector3(Hero.transform.position.x - CamDistance, y, z);
            }
        }
        // CamShift makes this snap happen once. Switching CamDistance makes the next block place
        // the camera EndCamDistance (default 10) ahead of the hero.
        if (Hero.GetComponent<playerRunRace>().RaceEnd == true && CamShift == false)  
        {
            transform.position = new Vector3(RaceEnd.position.x + CamDistance, RaceEnd.position.y, RaceEnd.position.z);
            transform.rotation = RaceEnd.rotation;
            CamShift = true;
            CamDistance = EndCamDistance;
        }
        if(Hero.GetComponent<playerRunRace>().RaceEnd == true)  //this part is continuing of last cam
        {
            transform.position = new Vector3(Hero.transform.position.x + CamDistance, RaceEnd.position.y, RaceEnd.position.z);
        }
    }
}
