/*
 * Runs one AI disc thrower. Start reads the AI's skill for the selected team's next game and
 * derives a speed multiplier and a throw height. Once diskStart has waited 4 s, FixedUpdate spins
 * the body and counts full turns. After three turns startRun calls diskThrow, which detaches the
 * disc and sets its velocity from a raycast-chosen direction. DiscThrow then stops the spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiskAIScript : MonoBehaviour
{
    public GameObject faceDirection, Disk, Angle, cam;
    public LayerMask ignoreLayer;
    public int numAI;
    public int rotateTurn;
    public int rotateTurnFoul;
    public DiskManager man;
    public bool DiscThrow;
    public bool IsAngleFull;
    public bool gameStart;
    public bool AIFoul;
    public bool IsAI;
    public float multiplier;
    public float max_count;
    public float min_count;
    public float animation_count;
    public float AI_Count;
    public float throwHeight;
    public float maxthrowHeight;
    public float foulNum;
    public float AILossGames;
    public float AIwonGames;
    public string name;
    public bool[] AICheck = new bool[3];

    private Vector3 dir = Vector3.zero;

    public event System.Action ThroughEventAI;
    
    void Start()
    {        
        // The skill value sets the range of the AI_Count draw. For example, a skill of 5 gives
        // max_count 5, min_count 4 and AI_Count between 4 and 5.
        max_count = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        min_count = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue - 1;


        // The checks run in order, so if several flags are set, the last one set wins.
        if (AICheck[0]== true) {
            name = "Roy";
        }
        if (AICheck[1] == true)
        {
            name = "Slade";
        }
        if (AICheck[2] == true)
        {
            name = "Clark";
        }
     

       

        Debug.Log("AI maxcount: " + max_count);
        IsAngleFull = false;
        AI_Count = Random.Range(min_count,max_count);        
        // The pattern is fixed to 1 here, so a plain throw after three turns is the path Start
        // sets up.
        numAI = 1;        
        gameStart = false;
        // A higher skill lowers both the throw-height ceiling and the multiplier. A skill outside
        // 3–10 leaves the inspector values in place. For example, at skill 5, throwHeight is drawn
        // from 30 to 44 degrees.
        if(max_count == 3)
        {
            maxthrowHeight = 52;
            multiplier = 350;

        } else if (max_count == 4)
        {
            maxthrowHeight = 48;
            multiplier = 280;

        } else if (max_count == 5)
        {
            maxthrowHeight = 44;
            multiplier = 240;
        }
        else if (max_count == 6)
        {
            maxthrowHeight = 40;
            multiplier = 220;

        }
        else if (max_count == 7)
        {
            maxthrowHeight = 36;
            multiplier = 200;

        }
        else if (max_count == 8)
        {
            maxthrowHeight = 33;
            multiplier = 180;

        }
        else if (max_count == 9)
        {
            maxthrowHeight = 31;
            multiplier = 170;

        }
        else if (max_count == 10)
        {
            maxthrowHeight = 29;
            multiplier = 160;

        }

        rotateTurn = 0;
        throwHeight = Random.Range(30f, maxthrowHeight);

    }

    /// <summary>
    /// The spin waits for diskStart only if the object is active, since StartCoroutine cannot run
    /// on an inactive object.
    /// </summary>
    void angleSet()
    {
        if(this.gameObject.activeSelf == true){
            StartCoroutine("diskStart");
        }
    }

    void Update()
    {
        // Adds a thousand times gravity as a force on this body's Rigidbody on every frame.
        GetComponent<Rigidbody>().AddForce(1000 * Physics.gravity);        
    }
    

    void FixedUpdate()
    {
        // Values up to 10 are reset to 0.1 on each physics step. diskThrow later raises anything
        // below 3 to 4.
        if (animation_count <= 10)
        {
            animation_count = 0.1f;
        }


        if (gameStart == true && DiscThrow == false)
        {
            // This turns 4 degrees per fixed step, and Unity reports the yaw wrapped into 0–360. A
            // step that lands at or above 355 counts one turn if the previous step set
            // IsAngleFull. A second step in the same band only re-arms the flag, so each pass
            // counts once.
            transform.Rotate(Vector3.up, -4);
            float yaw = transform.eulerAngles.y;            
            if (yaw >= 355 && IsAngleFull == true)
            {
                IsAngleFull = false;
                rotateTurn++;                             
            }
            else
            {
                IsAngleFull = true;
            }
            // Pattern 2 fouls on the third rotation with a random delay; Range(1, 3) takes ints and
            // gives 1 or 2, so the 2.5 s case below is never drawn. IsAngleFull is false only on
            // the step that counted the rotation, so the run starts once.
            if (numAI == 2 && rotateTurn == 3 && !IsAngleFull)
            {
                AIFoul = true;
                foulNum = Random.Range(1, 3);
                StartCoroutine("startRun");
            }
            if (numAI == 1 || numAI == 3)
            {
                if (rotateTurn == 3 && !IsAngleFull)
                {                    
                    StartCoroutine("startRun");
                }

            }
        }
    }

    private void OnDisable()
    {
    }

    public IEnumerator diskStart()
    {
        yield return new WaitForSeconds(4);
        gameStart = true;
    }

    /// <summary>
    /// Called from startRun. Uses the lifted animation_count of 4 for throws at the restricted
    /// walls, so at skill 5 their speed is 4 × 240 = 960.
    /// </summary>
    public void diskThrow()
    {
        if (animation_count < 3)
        {
            animation_count = 4;
        }
        Debug.Log("check one");
        if (!Disk.GetComponent<Rigidbody>())
        {
            Disk.AddComponent<Rigidbody>();
        }
        // Only the rotation is frozen, as for the hero's disc, so the side and upward throws keep
        // their direction.
        Disk.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        Disk.transform.parent = null;        
        float angle = 0;
        Vector3 axis = Vector3.zero;
        transform.rotation.ToAngleAxis(out angle, out axis);
        RaycastHit hit;
        // Casts along the facing object's right axis, excluding the ignoreLayer layers through the
        // inverted mask. The name of the collider hit selects the throw direction.
        Physics.Raycast(transform.position, faceDirection.transform.right, out hit, 1000, ~ignoreLayer);        
        if (hit.collider != null && hit.collider.name == "Restricted Direction Left")
        {
            // Tilts the base direction by AI_Count degrees about the forward axis before scaling
            // it.
            dir = Quaternion.AngleAxis(AI_Count, Vector3.forward) * Vector3.back;
            Disk.transform.parent = null;     
            Disk.GetComponent<Rigidbody>().velocity = dir * animation_count * multiplier;         
        }
        else if (hit.collider != null && hit.collider.name == "Restricted Direction Right")
        {
            dir = Quaternion.AngleAxis(AI_Count, Vector3.forward) * Vector3.forward;            
            Disk.transform.parent = null;
            Disk.GetComponent<Rigidbody>().velocity = dir * animation_count * multiplier;
        }
        else if (hit.collider != null && hit.collider.name == "Restricted Direction Back")
        {
            dir = Quaternion.AngleAxis(AI_Count, Vector3.forward) * Vector3.right;
            Disk.transform.parent = null;
            Disk.GetComponent<Rigidbody>().velocity = dir * animation_count * multiplier;
        }
        else
        {            
            // With no restricted wall hit, this throws left, raised by throwHeight degrees. Speed
            // is AI_Count × multiplier, for example 4.5 × 240 = 1080.
            dir = Quaternion.AngleAxis(throwHeight, Vector3.back) * Vector3.left;

            Disk.transform.parent = null;
            Disk.GetComponent<Rigidbody>().velocity = dir * AI_Count * multiplier;          
        }
        DiscThrow = true;
    }


    /// <summary>
    /// A foul throw waits 1 s when foulNum is 1 and 1.5 s when it is 2 before throwing.
    /// </summary>
    public IEnumerator startRun()
    {
        yield return new WaitForSeconds(0);

        if (AIFoul == false)
        {

            Debug.Log("Disk Thrown");
            diskThrow();
        }
        else if (AIFoul == true)
        {
            if (foulNum == 1)
            {
                yield return new WaitForSeconds(1);
            }else if (foulNum == 2)
            {
                yield return new WaitForSeconds(1.5f);
            }
            else if (foulNum == 3)
            {
                yield return new WaitForSeconds(2.5f);
            }
                diskThrow();
        }

    }





}
