/*
 * Forces the attached Animator into its "idle" state on every frame, so no other state lasts past
 * a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AIScript : MonoBehaviour
{
    Animator anim;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();
    }

    void Update()
    {
        anim.Play("idle");
    }
}
