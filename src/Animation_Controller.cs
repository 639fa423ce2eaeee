/*
 * Turns Fire1 taps into a power value that drives the Animator's "run" and "sprint" floats and
 * lights up to five power-bar objects. Each tap raises the value by 0.3 and shows bars as it
 * passes each whole number. Once taps stop for 0.2 seconds, dec_count lowers it and hides bars.
 * The object's position is also handed to cameraFollow.cameraPosition on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Animation_Controller : MonoBehaviour
{
    Animator anim;
    public float animation_count;
    public float animation_cancel;
	public GameObject[] powerBars;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
            // Both Animator parameters get the same value, so run and sprint follow a single power
            // level.
            cameraFollow.cameraPosition = transform.position;
            anim.SetFloat("run", animation_count);
            anim.SetFloat("sprint", animation_count);
            if (Input.GetButtonDown("Fire1"))
            {
                // The cap is checked before adding, so the count can end slightly above 5: taps
                // from 0 reach about 5.1 after 17 taps.
                if (animation_count <= 5)
                {
                    animation_count = animation_count + 0.3f;
                    Debug.Log(animation_count);
					// Bars only ever turn on here. For example, four taps give 1.2, which shows
					// powerBars[0] alone. powerBars needs at least five entries.
					if (animation_count >= 1) {
						powerBars [0].SetActive (true);
					}
					if (animation_count >= 2) {
						powerBars [1].SetActive (true);
					}
					if (animation_count >= 3) {
						powerBars [2].SetActive (true);
					}
					if (animation_count >= 4) {
						powerBars [3].SetActive (true);
					}
					if (animation_count >= 5) {
						powerBars [4].SetActive (true);
					}
            }
            // Any tap, even one over the cap, resets the idle timer.
            animation_cancel = 0;
            }
            else
            {
                // The timer is not reset after a decrease, so after 0.2 idle seconds dec_count
                // runs on every frame until the count drops below 0.
                animation_cancel = animation_cancel + Time.deltaTime;
                if (animation_cancel >= 0.2f)
                {
                    if (animation_count >= 0)
                    {
                        Debug.Log("function called");
                        dec_count();
                    }
                }
            }

    }

    public void dec_count()
    {
        // A drop of 0.5 per call can leave the count negative: 0.2 becomes -0.3, and the check in
        // Update then stops further calls.
        animation_count = animation_count - 0.5f;
        Debug.Log("new count time " + animation_count);
		// A bar at index i is hidden once the count is at or below i+1. At 2.5, for example, bars
		// 2, 3 and 4 go off and bars 0 and 1 stay as they were.
		if (animation_count <= 1) {
			powerBars [0].SetActive (false);
		}
		if (animation_count <= 2) {
			powerBars [1].SetActive (false);
		}
		if (animation_count <= 3) {
			powerBars [2].SetActive (false);
		}
		if (animation_count <= 4) {
			powerBars [3].SetActive (false);
		}
		if (animation_count <= 5) {
			powerBars [4].SetActive (false);
		}
    }
}
