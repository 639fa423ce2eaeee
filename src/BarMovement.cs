/*
 * Every physics step, this object is snapped to a point offset from BodyObject. The first true
 * flag picks the offset, and the object's own z is kept.
 */
using UnityEngine;


public class BarMovement : MonoBehaviour
{
    public GameObject BodyObject;
    public bool longJumpCheck;
    public bool TextBool;
    public bool TextBoolLongJump;
    public bool circleBool;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

        // Only the first true flag in this chain applies. The circleBool case tracks x alone and
        // keeps its current height. With no flag set, the object sits 2.5 above the body.
        if (longJumpCheck)
        {
            gameObject.transform.position = new Vector3(BodyObject.transform.position.x + 5, 65 + (BodyObject.transform.position.y), transform.position.z);
        }
        else if (TextBool)
        {
            gameObject.transform.position = new Vector3(BodyObject.transform.position.x - 0.6f, (BodyObject.transform.position.y)-0.7f, transform.position.z);
        }
        else if (TextBoolLongJump)
            gameObject.transform.position = new Vector3(BodyObject.transform.position.x + 25, (BodyObject.transform.position.y) - 50, transform.position.z);
        else if(circleBool)
            gameObject.transform.position = new Vector3(BodyObject.transform.position.x , (transform.position.y) , transform.position.z);

        else
            gameObject.transform.position = new Vector3(BodyObject.transform.position.x, 2.5f + (BodyObject.transform.position.y), transform.position.z);
    }
}
