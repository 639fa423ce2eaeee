/*
 * Runs the hurdle-race player cube. Fire1 taps while grounded raise a speed value that moves the
 * cube right on each frame. Each tap also arms a jump. A pause of 0.25 seconds fires the armed
 * jump, and a pause of 0.5 seconds starts the speed decaying. Hurdles the cube hits are destroyed
 * a second later. cuby_2manager sets the colour code at scene start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cubyhurdle : MonoBehaviour {

    public float animation_count;
    public float animation_cancel;
    public bool jumpState;
    public bool IsGrounded;
    public GameObject[] powerBars;
    public int color;
    // Use this for initialization
    void Start () {
        // The cube starts grounded, so the first tap counts without a prior ground collision.
        jumpState = false;
        IsGrounded = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (color == 1)
        {
            GetComponent<Renderer>().material.color = Color.green;
        }
        if (color == 2)
        {
            GetComponent<Renderer>().material.color = Color.blue;
        }
        if (color == 3)
        {
            GetComponent<Renderer>().material.color = Color.yellow;
        }
        if (color == 4)
        {
            GetComponent<Renderer>().material.color = Color.red;
        }
        // The clamp runs before the move, so the cube never goes backward. dec_count can push the
        // value slightly below 0, and the next frame corrects it.
        if (animation_count < 0)
        {
            animation_count = 0;
        }
        cameraFollow.cameraPosition.x = transform.position.x+3.2f;
        // This step is not scaled by deltaTime. At the cap the cube moves about 0.2 units per
        // frame.
        transform.Translate(Vector3.right * animation_count * 0.04f);

        // A tap while airborne takes the else branch, so it neither adds speed nor resets the
        // pause timer.
        if (Input.GetButtonDown("Fire1") && IsGrounded)
        {
            jumpState = true;
            if (animation_count <= 5)
            {
                animation_count = animation_count + 0.3f;
            }
            animation_cancel = 0;
        }
        else
        {
            animation_cancel = animation_cancel + Time.deltaTime;
            // The speed falls by elapsed time. From 3, it takes about three idle seconds to reach
            // 0.
            if (animation_cancel >= 0.5f)
            {
                if (animation_count >= 0)
                {
                    dec_count();
                }
            }
            // The armed jump fires on the first grounded frame past 0.25 idle seconds, so a pause
            // in tapping is the jump command.
            if (animation_cancel >= 0.25f)
            {
                if (jumpState)
                {
                    if (IsGrounded)
                    {
                        jumpState = false;
                        IsGrounded = false;
                        // The impulse is only vertical. Forward motion still comes from the
                        // per-frame translate.
                        GetComponent<Rigidbody>().AddForce(new Vector2(0, 5), ForceMode.Impulse);
                    }
                }

            }
        }

    }
    public void dec_count()
    {
        animation_count = animation_count-Time.deltaTime;
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            IsGrounded = true;

        }
        if (collision.gameObject.tag == "hurdle")
        {
            // The hurdle is not removed at once, so it can still block or tip the cube for a
            // second.
            StartCoroutine(destroyHurdleLater(collision.gameObject));
           
        }
            
    }
    IEnumerator destroyHurdleLater(GameObject hurdle)
    {
        // WaitForSeconds uses scaled time, so while timeScale is 0 the hurdle is not destroyed.
        yield return new WaitForSeconds(1);
        Destroy(hurdle);
   
    }
   
    private void OnTriggerEnter(Collider other)
    {

        // The trigger only logs. The jump is still timed by tap pauses in Update.
        if (other.gameObject.tag == "hurdle")
        {
            Debug.Log("Jump Now");
        }
    }
}
