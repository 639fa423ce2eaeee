/*
 * Runs the long-jump player cube. Its run-up speed grows with elapsed time and is capped at 5.
 * Fire1 launches one fixed impulse while grounded. Trigger zones store a marker in xSpeed, and the
 * last zone crossed decides the result at the "end" trigger. There the cube either shows the foul
 * canvas or passes its x position to Manager.endingPopup, and both outcomes pause the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cubyLJ : MonoBehaviour
{
    public float animation_count;
    public bool IsGrounded;
    public bool jump;
    public int color;
    public Canvas faul;
    public Canvas endGame;
    public float xSpeed;
    public CubyLJManager Manager;


    // Use this for initialization
    void Start()
    {
        // The flag stays true for the run-up. Update only translates the cube while it is true,
        // and the jump or the end trigger clears it.
        jump = true;
        xSpeed = 2;
    }

    // Update is called once per frame
    void Update()
    {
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
        // The camera is kept 3.2 units ahead of the cube on x.
        cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
        if (jump)
        {
            // This step is not scaled by deltaTime. At the cap of 5 the cube moves 0.3 units per
            // frame, so run-up speed depends on frame rate.
            transform.Translate(Vector3.right * animation_count * 0.06f);
        }

        // The counter rises by real elapsed seconds and reaches its cap of 5 after about five
        // seconds.
        animation_count = animation_count + Time.deltaTime;
        if (animation_count > 5)
        {
            animation_count = 5;
        }
        // IsGrounded is only set by a collision with a "ground" object, so the cube must touch
        // ground before it can jump. Clearing it here blocks a second jump until the next landing.
        if (Input.GetButtonDown("Fire1") && IsGrounded)
        {
            jump = false;
            IsGrounded = false;
            Debug.Log("speed" + xSpeed);
            // The impulse is fixed, so jump strength does not depend on run-up speed or xSpeed,
            // which is only logged. The Vector2 converts to a Vector3 with z of 0.
            GetComponent<Rigidbody>().AddForce(new Vector2(12, 10), ForceMode.Impulse);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            IsGrounded = true;

        }

    }
    /// <summary>
    /// Each zone overwrites xSpeed, so the last zone crossed wins. Crossing "Faul" and then
    /// "jumpSpeed 3" leaves 5, which is not a foul. Crossing no zone leaves the starting 2.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("colider Hit");
        if (other.gameObject.tag == "Faul")
        {
            xSpeed = 20;

        }

        if (other.gameObject.tag == "jumpSpeed 1")
        {

            xSpeed = 15;
            Debug.Log("xSpeed = " + xSpeed);

        }
        if (other.gameObject.tag == "jumpSpeed 2")
        {
            Debug.Log("xSpeed = " + xSpeed);
            xSpeed = 10;
        }
        if (other.gameObject.tag == "jumpSpeed 3")
        {
            Debug.Log("xSpeed = " + xSpeed);
            xSpeed = 5;
        }

        if (other.gameObject.tag == "end")
        {
            jump = false;
            // Only the "Faul" value of 20 counts as a foul. Any other value reports the landing x
            // as the result.
            if (xSpeed == 20)
            {
                faul.enabled = true;
                // A time scale of 0 stops physics and every deltaTime-based movement until a scene
                // resets it.
                Time.timeScale = 0;
                Debug.Log("faul");
            }
            else
            {
                Manager.endingPopup(transform.position.x);
                Time.timeScale = 0;
            }

        }
    }
}
