/*
 * Spins the object about its up axis in Update for whichever of the AI1 and AI2 flags is set. A
 * throw pattern drawn at random in Start decides when startRun begins. Both flags share one
 * transform and one rotateTurn counter, so if both are set, the spin and the counting happen twice
 * each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class DiskAI : MonoBehaviour
{
    public float animation_count_AI1;
    public float animation_count_AI2;
    public float max_count_AI1, max_count_AI2;
    public bool AI1, AI2;
    public bool gameStart;    
    public int numAI1, numAI2;
    public bool AI1Foul, AI2Foul;
    public int rotateTurn;
    public int rotateTurnFoul;
    public DiskManager man;

    // Start is called before the first frame update
    void Start()
    {
        rotateTurn = 0;
        if (AI1)
        {
            // The max_count values are drawn here but not read elsewhere in this class.
            max_count_AI1 = Random.Range(28f, 52f);
            // The integer overload excludes the upper bound, so the pattern is 1 or 2.
            numAI1 = Random.Range(1, 3);
            gameStart = true;
        
        }
        if (AI2)
        {
            max_count_AI2 = Random.Range(28f, 52f);
            numAI2 = Random.Range(1, 3);
            gameStart = true;

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame turns 2 degrees, so the rate depends on the frame rate.
        if (AI1 && gameStart)
        {
            if (numAI1 == 1 || numAI1 == 3)
            {
                AI1Foul = false;
                transform.Rotate(Vector3.up, -2f);

                // The -2 degree step lands inside the 2-degree window from 90 exactly once per
                // turn, so this counts full rotations.
                if (transform.eulerAngles.y >= 90)
                {
                    if (transform.eulerAngles.y < 92)
                    {
                        rotateTurn += 1;
                        Debug.Log("Rotation complete");
                    }
                }
            }

            // Pattern 2 counts no turns and starts startRun on every frame while gameStart holds,
            // marking the throw as a foul.
            if (numAI1 == 2)
            {
                AI1Foul = true;
                transform.Rotate(Vector3.up, -2f);                               
                StartCoroutine("startRun");
            }

            // Pattern 1 starts startRun on every frame while the count equals 2, that is, after
            // two full turns until a third is counted.
            if (numAI1 == 1 && rotateTurn == 2)
            {
                StartCoroutine("startRun");
            }

            if (numAI1 == 3 && rotateTurn == 3)
            {
                StartCoroutine("startRun");
            }
        }
        if (AI2 && gameStart)
        {
            if (numAI2 == 1 || numAI2 == 3)
            {
                AI2Foul = false;
                transform.Rotate(Vector3.up, -2f);

                if (transform.eulerAngles.y >= 90)
                {
                    if (transform.eulerAngles.y < 92)
                    {
                        rotateTurn += 1;
                        Debug.Log("Rotation complete");
                    }
                }
            }

            if (numAI2 == 2)
            {
                AI2Foul = true;
                transform.Rotate(Vector3.up, -2f);                               
                StartCoroutine("startRun");
            }

            if (numAI2 == 1 && rotateTurn == 2)
            {
                StartCoroutine("startRun");
            }

            if (numAI2 == 3 && rotateTurn == 3)
            {
                StartCoroutine("startRun");
            }
        }
    }

    /// <summary>
    /// For a foul, this waits a random 2 to 3.5 s, drawn as a float because one bound is a float. A
    /// non-foul run passes straight through.
    /// </summary>
    public IEnumerator startRun()
    {
        yield return new WaitForSeconds(0);

        if (AI1)
        {
            if (AI1Foul == false)
            {

            }else if (AI1Foul == true)
            {
                float throwDelay = Random.Range(2, 3.5f);
                yield return new WaitForSeconds(throwDelay);
            }

        }
        if (AI2)
        {
            if (AI2Foul == false)
            {

            }
            else if (AI2Foul == true)
            {
                float throwDelay = Random.Range(2, 3.5f);
                yield return new WaitForSeconds(throwDelay);
            }
        }


    }

}
