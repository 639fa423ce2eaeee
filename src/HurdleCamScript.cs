/*
 * Camera for the hurdles. It glides from StartCameraPos toward EndCameraPos while HurdleManeger's
 * camStart is set. During an unpaused race it follows the hero's x and height, tilting toward
 * target while the hero is airborne. At RaceEnd it snaps once to RaceEnd's rotation and keeps
 * EndCamDistance ahead of the hero.
 */
using UnityEngine;

public class HurdleCamScript : MonoBehaviour
{

    public GameObject Hero, Manager;
    public float y, z;
    public int JumpDistance = 7;
    public Transform EndCameraPos, StartCameraPos, RaceEnd;
    public bool CamShift, DistanceAdd;
    public Transform target;
    public float speed, CamDistance = 5f, EndCamDistance = 10f;
    // Use this for initialization
    void Start()
    {
        // Start replaces any serialized value with 8.
        JumpDistance = 8;
        y = transform.position.y;
        z = transform.position.z;
        transform.position = StartCameraPos.transform.position;
        transform.rotation = StartCameraPos.transform.rotation;
    }
    // Update is called once per frame
    void Update()
    {
        if (Manager.GetComponent<HurdleManeger>().camStart == true)
        {

            transform.rotation = Quaternion.RotateTowards(transform.rotation, EndCameraPos.transform.rotation, 0.7f);
            transform.position = Vector3.MoveTowards(transform.position, EndCameraPos.transform.position, 0.1f);
        }

    }
    void LateUpdate()
    {
        if (Hero.GetComponent<hudleHeroNew>().gameStart == true && Hero.GetComponent<hudleHeroNew>().RaceEnd == false && Hero.GetComponent<hudleHeroNew>().gamePause == false)
        {

            // Clearing camStart ends the Update glide so it does not fight the follow.
            Manager.GetComponent<HurdleManeger>().camStart = false;
            #region Running_Camera_Motion_Logic
            if (DistanceAdd == true)
            {
                // Height follows the hero, raised by JumpDistance; with the hero at y 1, the
                // camera sits at 9.
                transform.position = new Vector3(Hero.transform.position.x + CamDistance, Hero.transform.position.y + JumpDistance, z);
            }
            else
            {
                transform.position = new Vector3(Hero.transform.position.x - CamDistance, Hero.transform.position.y + JumpDistance, z);
            }
            #endregion
            #region Else_Rotation_Logic
            if (Hero.GetComponent<hudleHeroNew>().IsGrounded == false && Hero.GetComponent<hudleHeroNew>().gamePause == false)
            {
                // Turns at most 0.7 degrees per frame toward target while airborne, and back
                // toward EndCameraPos's rotation on the ground.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, target.transform.rotation, 0.7f);
            }
            else
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, EndCameraPos.transform.rotation, 0.7f);

            }
            #endregion
        }
        // A paused frame skips the one-time snap, but the tracking below still runs.
        if (Hero.GetComponent<hudleHeroNew>().RaceEnd == true && CamShift == false && Hero.GetComponent<hudleHeroNew>().gamePause == false)
        {
            transform.rotation = RaceEnd.rotation;
            transform.position = new Vector3(Hero.transform.position.x + EndCamDistance, RaceEnd.position.y, RaceEnd.position.z);
            CamShift = true;
        }
        if (Hero.GetComponent<hudleHeroNew>().RaceEnd == true)
        {
            // Keeps RaceEnd's height and depth while following the hero's x plus EndCamDistance,
            // 10 by default.
            transform.position = new Vector3(Hero.transform.position.x + EndCamDistance, RaceEnd.position.y, RaceEnd.position.z);
        }
    }
}
