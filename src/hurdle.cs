/*
 * Turns taps into running speed: each Fire1 press adds 0.3 to animation_count, which feeds the
 * Animator's run and sprint floats and lights power bars at whole-number thresholds.
 * animation_cancel measures time since the last press; once it passes 0.3 s a pending jump lifts
 * the object to y = 1 at 0.6 s and lands it at 1 s, after which dec_count lowers the count on each
 * idle frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class hurdle : MonoBehaviour
{
    public float animation_count;
    public float animation_cancel;
    private Animator anim;
    public GameObject[] powerBars;
    public bool jumpchk;
 
    void Start()
    {
        anim = GetComponent<Animator>();
    }
 
    void Update()
    {
        cameraFollow.cameraPosition = transform.position;
        anim.SetFloat("run", animation_count);
        anim.SetFloat("sprint", animation_count);
        if (Input.GetButtonDown("Fire1"))
        {
             jumpchk = true;
             // The cap is checked before adding, so from 0 the seventeenth press lifts the count
             // to about 5.1.
             if (animation_count <=5)
            {
                animation_count = animation_count + 0.3f;
                Debug.Log(animation_count);
           
                 if (animation_count >= 1f) 
                {
                    powerBars[0].SetActive(true);
                }
            if (animation_count >= 2f)
            {
                powerBars[1].SetActive(true);
            }
            if (animation_count >= 3f)
            {
                powerBars[2].SetActive(true);
            }
            if (animation_count >= 4f)
            {
                powerBars[3].SetActive(true);
            }
            if (animation_count >= 5f)
            {
                powerBars[4].SetActive(true);
            }

        }
            // A press restarts the idle timer, so rapid tapping builds speed instead of jumping.
            animation_cancel= 0;
        }
        else
        { 
            
            animation_cancel = animation_cancel + Time.deltaTime;
            if (animation_cancel >= 0.3f && jumpchk)
            {
                Debug.Log("jump function called");
                if (animation_cancel >= 0.6f)
                {
                    Debug.Log("jump method called");
                    Vector3 tempPos = transform.position;
                    tempPos.y = 1;
                    transform.position = tempPos;
                }
                // Landing clears jumpchk, so the decay check below can run in this same frame.
                if (animation_cancel >= 1f)
                {
                    Debug.Log("jump on ground");
                    Vector3 tempPos = transform.position;
                    tempPos.y = 0;
                    transform.position = tempPos;
                    jumpchk = false;
                }
            }
           // Runs on every idle frame, so the count drops 0.5 per frame, not per second.
           if (animation_cancel >= 0.3f && animation_count >= 0f && !jumpchk)
            {
                Debug.Log("function called");
                dec_count();
            }
        }
           
        
 
    }
    public void dec_count()
    {
        animation_count = animation_count - 0.5f;
        Debug.Log("new count time " + animation_count);
        // Inclusive bounds: at exactly 2, bars 1 to 4 go off and bar 0 stays lit.
        if (animation_count <= 1f)
        {
            powerBars[0].SetActive(false);
        }

        if (animation_count <= 2f)
        {
            powerBars[1].SetActive(false);
        }
        if (animation_count <= 3f)
        {
            powerBars[2].SetActive(false);
        }
        if (animation_count <= 4f)
        {
            powerBars[3].SetActive(false);
        }
        if (animation_count <= 5f)
        {
            powerBars[4].SetActive(false);
        }
        
    }


}
