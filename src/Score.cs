/*
 * Once movingText is set, moves this object toward the camera by up to 30 units per frame and
 * destroys it on arrival.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public Camera cam;
    public bool movingText;

    void Start()
    {
        movingText = false;
    }

    void Update ()
    {
        if (movingText)
        {
            transform.position = Vector3.MoveTowards(transform.position, cam.transform.position, 30);

            // MoveTowards returns the target exactly once it is within the step, so the x values
            // become equal on the frame it arrives.
            if (cam.transform.position.x == transform.position.x)
            {
                Destroy(this.gameObject);
                Debug.Log("speed match");
            }
        }
    }
}   
