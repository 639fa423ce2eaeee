using UnityEngine;

/// <summary>
/// Only logs; a lift counts as started when this body stops touching an object tagged "end".
/// </summary>
public class liftingEnd : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "end")
        {
            Debug.Log("lift start");
        }

    }
}
