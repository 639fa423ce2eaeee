/*
 * Drives one computer-controlled swimmer through a two-lap race. Start reads this opponent's win
 * and loss records and the selected team's skill from GameDirector to pick a top speed, and
 * subscribes to the manager's GameStart event, which launches startRun to begin the dive. Update
 * then moves the swimmer each frame with a speed that ramps toward that top speed. A turn trigger
 * reverses it for the return length, a SpeedUp trigger starts a paddle push, and RaceEnd
 * collisions count laps; after the second it reports the finish through endRace. The AI1/AI2/AI3
 * flags pick which slot's speed, cap, id and name are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwimmingAI : MonoBehaviour
{
    public swimMenager man;
    /// <summary>
    /// Current speed per slot, fed to the animator's "jog" float and used as the per-frame
    /// translation factor.
    /// </summary>
    public float animation_count_AI1;
    public float animation_count_AI2;
    public float animation_count_AI3;
    /// <summary>
    /// Cap the matching speed climbs to, drawn in Start between minRange and maxRange.
    /// </summary>
    public float max_count_AI1;
    public float max_count_AI2;
    public float max_count_AI3;
    public Animator anim;

    public bool AI1, AI2, AI3;
    /// <summary>
    /// PadelArea is true while the paddle push moves the swimmer; PadelAreaCall blocks a second
    /// SpeedUp trigger until the first RaceEnd hit resets it.
    /// </summary>
    bool PadelArea, PadelAreaCall;
    /// <summary>
    /// Alternates to order the turn and the lap count: the turn trigger needs it true and clears
    /// it, the RaceEnd collision needs it false and sets it.
    /// </summary>
    public bool FunctionCalled;
    public bool gameStart, Endrace;
    /// <summary>
    /// rotate is true on the return length and reverses movement; animPlaying2 records that the
    /// Swim collider offset is in place.
    /// </summary>
    public bool rotate, animPlaying2;
    int animation_No;
    public float maxRange, minRange;
    public float AILossGames, AIwonGames;
    public int[] Id = new int[3];
    public string[] Name = new string[3];
    public GameObject Splash;
    public AudioSource SplashSound;
    public AudioSource SwimmingSound;
    public GameObject SwimmingParticles;
    public Transform ParticleTransform;

    public int lap = 1;

    public void SplashWater()
    {
        SplashSound.Play();
        Debug.Log("Hit the ground splash");
        Splash.transform.position = new Vector3(Splash.transform.position.x, Splash.transform.position.y, Splash.transform.position.z);
        Splash.SetActive(true);
    }

    /// <summary>
    /// Spawns a particle object parented to the swimmer at its x and the anchor's y and z; on the
    /// return length its yaw is forced to 270 degrees instead of copying the anchor.
    /// </summary>
    private void SwimmingSplashes()
    {
        Debug.Log("Running Slow");
        GameObject temp = Instantiate(SwimmingParticles, ParticleTransform.position, Quaternion.identity);
        temp.transform.SetParent(this.gameObject.transform, true);
        temp.transform.position = new Vector3(this.gameObject.transform.position.x, ParticleTransform.position.y, ParticleTransform.position.z);
        if (!rotate)
        {
            temp.transform.rotation = ParticleTransform.transform.rotation;
        }
        else
        {
            temp.transform.eulerAngles = new Vector3(ParticleTransform.transform.eulerAngles.x, 270f, ParticleTransform.transform.eulerAngles.z);
        }
        temp.GetComponent<ParticleSystem>().maxParticles = 3;
        temp.GetComponent<ParticleSystem>().enableEmission = true;
    }

    private void HandleGameStart()
    {
        // Only an active swimmer starts, so disabled slots ignore the race-start event.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine("startRun");
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        man = GameObject.Find("SwimManager").GetComponent<swimMenager>();
        man.GameStart += HandleGameStart;
        anim = GetComponent<Animator>();
        FunctionCalled = true;

        // Losses are halved, so each moves the range half as much as a win.
        AILossGames = GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) / 2;
        AIwonGames = GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        maxRange = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        // The range starts one unit wide: skill 3 gives minRange 2 and maxRange 3.
        minRange = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1;

        // Wins lower the range: with skill 3 and 5 wins the ends differ, so maxRange drops by 0.5
        // to 2.5. Ends below the limits are reset to 1.5.
        if (GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
        {
            if (maxRange == minRange)
            {
                minRange = minRange - (AIwonGames / 10);
            }
            else
            {
                maxRange = maxRange - (AIwonGames / 10);
            }

            if(maxRange < 1)
            {
                maxRange = 1.5f;
            }

            if(minRange <= 0f)
            {
                minRange = 1.5f;
            }
        }

        // Losses raise it: with 4 losses AILossGames is 2, so minRange rises by 0.2, from 2 to 2.2
        // at skill 3.
        if (GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
        {
            if (minRange == maxRange)
            {
                maxRange = maxRange + (AILossGames / 10);
            }
            else
            {
                minRange = minRange + (AILossGames / 10);
            }

        }

        Debug.Log("AI Maxcount: " + maxRange);
        if (AI1)
        {
            Id[0] = 2;
            // Float Random.Range includes both ends.
            max_count_AI1 = UnityEngine.Random.Range(minRange, maxRange);
            Name[0] = "gulabo";
        }
        if (AI2)
        {
            Id[1] = 3;
            Name[1] = "pappu";
            max_count_AI2 = UnityEngine.Random.Range(minRange, maxRange);
        }

        if (AI3)
        {
            Id[2] = 4;
            Name[2] = "tipu";
            max_count_AI3 = UnityEngine.Random.Range(minRange, maxRange);
        }
        // Integer Random.Range excludes 4, so one of three idle clips is chosen.
        animation_No = UnityEngine.Random.Range(1, 4);
        if (animation_No == 1)
        {
            anim.Play("Idle");
        }
        else if (animation_No == 2)
        {
            anim.Play("Idle_1");
        }
        else if (animation_No == 3)
        {
            anim.Play("Idle_2");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!Endrace)
        {
            // While the Swim clip plays, the sphere collider moves to a lower, rearward centre;
            // when it stops, the original centre is restored once. Skipped after a paddle push has
            // started this lap.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Swim") && !PadelAreaCall)
            {
                this.GetComponent<SphereCollider>().center = new Vector3(0, 0.33f, -0.31f);
                animPlaying2 = true;
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Swim") && animPlaying2)
            {
                this.GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0.03f);
                animPlaying2 = false;
            }
            // A paddle push moves a fixed 2.4 units along local -z each frame and pauses the speed
            // ramp below.
            if (PadelArea)
            {
                transform.Translate(-Vector3.forward * 2f * 1.2f);
            }
            if (AI1 && gameStart && !PadelArea)
            {
                anim.SetFloat("jog", animation_count_AI1);
                // Outbound the swimmer moves along local -z, on the return length along +z; a
                // speed of 1 moves 1.5 units per frame.
                if (!rotate)
                {
                    transform.Translate(-Vector3.forward * animation_count_AI1 * 1.5f);
                }
                if (rotate)
                {
                    transform.Translate(Vector3.forward * animation_count_AI1 * 1.5f);

                }
                // Adds 0.013 per frame: from 1 to a cap of 2.5 takes about 116 frames, and the
                // last step can pass the cap.
                if (animation_count_AI1 < max_count_AI1)
                {
                    animation_count_AI1 = animation_count_AI1 + 0.013f;
                }
            }
            if (AI2 && gameStart && !PadelArea)
            {
                anim.SetFloat("jog", animation_count_AI2);
                if (!rotate)
                {
                    transform.Translate(-Vector3.forward * animation_count_AI2 * 1.5f);
                }
                if (rotate)
                {
                    transform.Translate(Vector3.forward * animation_count_AI2 * 1.5f);
                }
                if (animation_count_AI2 < max_count_AI2)
                {
                    animation_count_AI2 = animation_count_AI2 + 0.013f;
                }
            }
            if (AI3 && gameStart && !PadelArea)
            {
                anim.SetFloat("jog", animation_count_AI3);
                if (!rotate)
                {
                    transform.Translate(-Vector3.forward * animation_count_AI3 * 1.5f);
                }
                if (rotate)
                {
                    transform.Translate(Vector3.forward * animation_count_AI3 * 1.5f);
                }
                if (animation_count_AI3 < max_count_AI3)
                {
                    animation_count_AI3 = animation_count_AI3 + 0.013f;
                }
            }
        }
        // Extra downward force of twenty times gravity, applied every frame, even after the race
        // ends.
        GetComponent<Rigidbody>().AddForce(20f * Physics.gravity);
    }

    public IEnumerator startRun()
    {
        yield return new WaitForSeconds(0.0f);
        if (AI1)
        {
            // Speed starts at 1, not 0, so the swimmer moves as soon as the dive begins.
            animation_count_AI1 = 1;
            gameStart = true;
            anim.Play("diving");
        }
        if (AI2)
        {
            animation_count_AI2 = 1;
            gameStart = true;
            anim.Play("diving");
        }
        if (AI3)
        {
            animation_count_AI3 = 1;
            gameStart = true;
            anim.Play("diving");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Runs once per lap: FunctionCalled is cleared here and set again at RaceEnd.
        if (other.gameObject.tag == "AngleSetArea" && FunctionCalled == true)
        {
            FunctionCalled = false;
            anim.Play("Swim");
            rotate = true;
            PadelArea = false;
            PadelArea = false;
            if (AI1)
            {
                // The return length starts at 70% speed: 2.5 becomes 1.75, and Update ramps it
                // back toward the cap.
                animation_count_AI1 = (animation_count_AI1 / 100) * 70;
                // Negating z scale mirrors the model to face the other way.
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
            }
            if (AI2)
            {
                animation_count_AI2 = (animation_count_AI2 / 100) * 70;
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
            }
            if (AI3)
            {
                animation_count_AI3 = (animation_count_AI3 / 100) * 70;
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
            }
        }
        // The push starts once per lap; PadelArea is cleared only by the turn trigger.
        if (other.gameObject.tag == "SpeedUp" && PadelAreaCall == false)
        {
            PadelAreaCall = true;
            anim.Play("Peddel");
            PadelArea = true;
        }
    }


    void OnCollisionEnter(Collision collision)
    {

        // Counts only after the turn trigger cleared FunctionCalled, so touching RaceEnd outbound
        // does nothing.
        if (collision.gameObject.name == "RaceEnd" && FunctionCalled == false)
        {
            FunctionCalled = true;
            // The first hit restores outbound facing and direction and allows another paddle push.
            if (lap == 1)
            {
                lap = lap + 1;
                PadelAreaCall = false;
                rotate = false;
                if (AI1)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
                }
                if (AI2)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
                }
                if (AI3)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
                }
            }
            else if (lap == 2)
            {
                // The second hit flips the model back, stops movement through Endrace, disables
                // the box collider and reports the slot's id and name to the manager.
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
                Endrace = true;
                gameObject.GetComponent<BoxCollider>().enabled = false;
                anim.SetFloat("jog", 0);
                if (AI1)
                {
                    man.endRace(Id[0], Name[0], false, gameObject);
                    gameStart = false;
                    // Zeroed so a restart begins from rest.
                    animation_count_AI1 = 0;
                }
                if (AI2)
                {
                    man.endRace(Id[1], Name[1], false, gameObject);
                    gameStart = false;
                    animation_count_AI2 = 0;
                }
                if (AI3)
                {
                    man.endRace(Id[2], Name[2], false, gameObject);
                    gameStart = false;
                    animation_count_AI3 = 0;
                }
            }
        }
    }
}
