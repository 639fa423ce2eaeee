/*
 * Follows the local player's disc in flight and reports its landing to DiskManagerNew.
 * OnTriggerEnter stores where scoring starts, and Update steers the air trail and the disc's tilt
 * while it is airborne. The first collision with a "Faul" or "ground" tag hides the trail, shows
 * dust under the disc and calls complete once with id 1, the player's name and the measured
 * distance.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class DiskNew : MonoBehaviour {
    public DiskManagerNew man;
    public bool win;
    public bool foul;
    public bool FunctionCalled;
    public bool velocityCheck;
    bool ScoreCountStart;
    public Vector3 DistanceStart, DistanceEnd;
    public float DistanceCover;
    public int Id;
    public string Name;
    public ParticleSystem AirTrail, Dust;
    void Start()
    {
        man = GameObject.Find("_manager").GetComponent<DiskManagerNew>();
        Id = 1;
        // The player's name comes from Google Play Games when the player is signed in, and
        // otherwise from the team's name list for the next game.
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            Name = PlayGamesPlatform.Instance.localUser.userName;
        }
        else
        {
            Name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);
        }
       

    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Faul")
        {
            if (!FunctionCalled)
            {
                AirTrail.gameObject.SetActive(false);

                // The dust keeps its own height and moves under the disc's x and z.
                Dust.transform.position = new Vector3(transform.position.x, Dust.transform.position.y, transform.position.z);
                Dust.gameObject.SetActive(true);
                FunctionCalled = true;
                Debug.Log("Foul is done");
                foul = true;
                win = false;
                // A foul reports win as false and passes DistanceCover unchanged, since it is not
                // recalculated on this path.
                man.complete(Id, win, foul, Name, DistanceCover, false);
            }

        }
        if (collision.gameObject.tag=="ground")
        {

            if (!FunctionCalled)
            {
                AirTrail.gameObject.SetActive(false);

                Dust.transform.position = new Vector3(transform.position.x, Dust.transform.position.y, transform.position.z);
                Dust.gameObject.SetActive(true);


                DistanceEnd = gameObject.transform.position;
                distanceCalculate();
                FunctionCalled = true;
                Debug.Log("game Complete");       
                foul = false;
                win = true;
                man.complete(Id, win, foul, Name, DistanceCover,win);
            }

        }
    }
    void Update()
    {
        // Runs only until the first landing sets FunctionCalled.
        if (GetComponent<Rigidbody>()&&!FunctionCalled)
        {
            // The trail's particle count follows the x speed, whichever way the disc flies.
            AirTrail.maxParticles = (int)Mathf.Abs(GetComponent<Rigidbody>().velocity.x);
            // velocityCheck makes the trail tilt happen only once, at the apex, when vertical
            // speed first stops being positive.
            if (GetComponent<Rigidbody>().velocity.y <= 0&&!velocityCheck)
            {
                velocityCheck = true;
                LeanTween.rotate(AirTrail.gameObject, new Vector3(-20, AirTrail.gameObject.transform.eulerAngles.y, AirTrail.gameObject.transform.eulerAngles.z),0.3f);
            }
            AirTrail.transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, AirTrail.transform.position.z);
            // The disc's yaw is set from its height plus its vertical speed, so it swings as the
            // disc rises and falls.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.position.y + GetComponent<Rigidbody>().velocity.y, transform.eulerAngles.z);
        }
    }
    void distanceCalculate()
    {
        float difference = DistanceEnd.x - DistanceStart.x;
        // The difference is signed, then scaled by -10/335 and by 100. A start x of 0 and an end x
        // of -335 give -335, then 10, then 1000, so flight toward negative x counts as positive.
        DistanceCover = -10 * (difference / 335f);
        DistanceCover = DistanceCover * 100;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ScoresStart")
        {
            // Only the first ScoresStart entry sets the start point.
            if (!ScoreCountStart)
            {
                ScoreCountStart = true;
                DistanceStart = gameObject.transform.position;
            }


        }
    }
}
