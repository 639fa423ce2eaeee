/*
 * Drives one computer runner in a race. Start subscribes startRun to the race manager's start
 * event and picks a target speed from the player's skill for the next game, shifted by this AI's
 * recorded wins and losses. Once startRun sets gameStart, Update moves the runner backward in its
 * local space every frame while its speed creeps toward that target. Reaching the "end" trigger
 * reports the runner's name and slot to the race manager once.
 */
using UnityEngine;

public class AI : MonoBehaviour
{

    /// <summary>
    /// Current speed. Update moves the runner 3.6 units per second for each unit of speed and
    /// nudges the speed by deltaTime toward max_count_AI.
    /// </summary>
    public float animation_count_AI;
    /// <summary>
    /// Target speed, drawn once in Start from the range minRange to maxRange.
    /// </summary>
    public float max_count_AI;

    public raceManager man;

    //assign single character AI as AI
    public bool AI1, AI2, AI3;

    //To Check if Race is end or not
    public bool RaceEnd;

    //setting minimum and maximum range for AI animation
    public float maxRange;
    public float minRange;
    public float AILossGames;
    public float AIwonGames;

    //To check if game is start or not
    public bool gameStart;
    public int Id;

    public string name_AI;

    // Animator
    Animator anim;
    public GameObject dustPrticle;
    public Transform ParticleTransform;

    public void RunSlow()
    {
        Debug.Log("Running Slow");
        // Spawns dust at ParticleTransform and parents it to this runner, keeping its world pose.
        // Its particle cap is the current speed rounded, so a speed of 3.6 gives 4.
        GameObject Particle = Instantiate(dustPrticle, ParticleTransform.position, Quaternion.identity);
        Particle.transform.SetParent(gameObject.transform, true);
        Particle.transform.position = ParticleTransform.position;
        Particle.transform.rotation = ParticleTransform.transform.rotation;
        Particle.GetComponent<ParticleSystem>().maxParticles = (int)System.Math.Round(animation_count_AI,0);
        Particle.GetComponent<ParticleSystem>().enableEmission = true;
    }
    // Use this for initialization
    void Start()
    {
        man = GameObject.Find("_manager").GetComponent<raceManager>();
        man.GameStartEvent += startRun;
        // Player race end ?
        RaceEnd = false;

        //Animation component
        anim = GetComponent<Animator>();

        AILossGames = GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        AIwonGames = GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        Debug.Log("GameDirector.instance.AILoss " + GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id));
        Debug.Log("GameDirector.instance.AIwon " + GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id));
        //Range setting
        maxRange = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;

        // The range starts one unit wide, just under the skill value, so a skill of 5 gives min 4
        // and max 5.
        minRange = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1;

        // Wins lower one end of the range by wins/10. With min 4, max 5 and 3 wins, max becomes
        // 4.7. The clamps then lift a max below 1, or a min at or below 0, to 1.5.
        if (GameDirector.instance.AIRecords.AIWinValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
        {
            if (maxRange == minRange)
            {
                minRange = minRange - AIwonGames / 10;
            }
            else
            {
                maxRange = maxRange - AIwonGames / 10;
            }
            if (maxRange < 1)
            {
                maxRange = 1.5f;
            }
            if (minRange <= 0)
            {
                minRange = 1.5f;
            }
        }


        // Losses raise one end by losses/10. Continuing the example, 2 losses lift min from 4 to
        // 4.2, so the target is drawn between 4.2 and 4.7.
        if (GameDirector.instance.AIRecords.AILostValue(GameDirector.instance.gameSelectionManager.GetNextGame().id) >= 1)
        {
            if (minRange == maxRange)
            {
                maxRange = maxRange + AILossGames / 10;
            }
            else
            {
                minRange = minRange + AILossGames / 10;
            }

        }


        //Generating Random Number
        max_count_AI = Random.Range(minRange, maxRange);
    }

    void Update()
    {
        if (gameStart)
        {
            // Moves by the current speed, scaled by deltaTime so the distance covered does not
            // depend on frame rate.
            transform.Translate(Vector3.back * animation_count_AI * 0.06f * Time.deltaTime * 60);
            // Speed rises or falls by one unit per second. Once it passes the target it keeps
            // stepping back and forth around it instead of settling exactly.
            if (animation_count_AI < max_count_AI)
            {
                animation_count_AI = animation_count_AI + Time.deltaTime;
            }
            else
            {
                animation_count_AI = animation_count_AI - Time.deltaTime;
            }

        }
    }

    public void startRun()
    {

        anim.Play("StartRun");
        // Speed starts at 40% of maxRange, so 4.7 gives 1.88, and the runner accelerates toward
        // its target over the first seconds.
        animation_count_AI = (maxRange * 40)/100;
        gameStart = true;
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "SpeedUp")
        {
            anim.Play("StartRun");
        }
        // RaceEnd makes the finish report run only once. The AI1, AI2 or AI3 flag picks the name
        // from Selected_AI_Id slot 0, 1 or 2 and the manager id 2, 3 or 4.
        if (other.gameObject.tag == "end" && RaceEnd == false)
        {
            RaceEnd = true;
            if (AI1)
            {
                name_AI = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[0]);
                Id = 2;
            }
            else if (AI2)
            {
                name_AI = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[1]);
                Id = 3;
            }
            else if (AI3)
            {
                name_AI = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[2]);
                Id = 4;
            }

            man.setNames(name_AI, false, Id);
        }

    }
}
