/*
 * Moves a camera to follow the shared static cameraPosition while JavCamStart is set, keeping its
 * height within 1030 to 1780 at a fixed depth of 2384. CamClose waits half a second, then switches
 * to a fixed close-up with a narrower view and a lower height, and sets endCam so Update stops
 * following until ResetState restores the start view. LookDown and LookUp nudge the pitch within
 * 20 to 26 degrees.
 */
using UnityEngine;

public class JavCam : MonoBehaviour
{
    public static bool JavCamStart;
    public static Vector2 cameraPosition = new Vector2(0, 0);

    public float CamUpValue;
    public bool endCam;
    public float LookDownValue = 26;

    // Start is called before the first frame update
    void Start()
    {
        cameraPosition = new Vector2(0, 0);
        this.gameObject.GetComponent<Camera>().fieldOfView = 15;
        LookDownValue = 26;
    }

    public void ResetState()
    {
        endCam = false;
        cameraPosition = new Vector2(0, 0);
        this.gameObject.GetComponent<Camera>().fieldOfView = 15;
        LookDownValue = 26;

        transform.eulerAngles = new Vector3(26, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    // Update is called once per frame
    void Update()
    {
        CamUpValue = cameraPosition.y + 900;

        if (JavCamStart && !endCam)
        {
            // For example, a y of 0 gives 900, which is clamped up to 1030, and a y of 1000 gives
            // 1900, which is clamped to 1780.
            CamUpValue = Mathf.Clamp(CamUpValue, 1030, 1780);
            transform.position = new Vector3(cameraPosition.x + 2, CamUpValue, 2384);
        }
    }

    public void CamClose()
    {
        StartCoroutine("CamCloseView");
    }

    System.Collections.IEnumerator CamCloseView()
    {
        yield return new WaitForSeconds(0.5f);
        // Setting endCam here stops Update from pulling the camera away from the fixed close-up
        // position set below.
        endCam = true;
        this.gameObject.GetComponent<Camera>().fieldOfView = 7;
        transform.eulerAngles = new Vector3(20, transform.eulerAngles.y, transform.eulerAngles.z);
        transform.position = new Vector3(cameraPosition.x + 2, 770, 2384);
    }

    public void LookDown()
    {
        LookDownValue += 0.1f;
        LookDownValue = Mathf.Clamp(LookDownValue, 20, 26);
        transform.eulerAngles = new Vector3(LookDownValue, transform.eulerAngles.y, transform.eulerAngles.z);
        Debug.Log("New lookDownValue is " + LookDownValue);
    }

    public void LookUp()
    {
        // Each call lowers the pitch by 0.15, while LookDown raises it by only 0.1.
        if (LookDownValue > 20)
        {
            LookDownValue -= 0.15f;
            LookDownValue = Mathf.Clamp(LookDownValue, 20, 26);
            transform.eulerAngles = new Vector3(LookDownValue, transform.eulerAngles.y, transform.eulerAngles.z);
            Debug.Log("New lookUpValue is " + LookDownValue);
        }
    }
}
