/*
 * Moves this camera between two preset views when the manager's liftMenager raises its
 * weight-selection or game-start event, copying position, rotation and field of view from the
 * matching reference transform's camera.
 */
using UnityEngine;

public class liftingCamScript : MonoBehaviour
{
    public GameObject hero;
    public GameObject Manager;
    public Transform startCam;
    public Transform gameCam;

    void Start()
    {
        // Handlers are added in Start, so events raised before this object starts do not move the
        // camera.
        Manager.GetComponent<liftMenager>().weightSelectEvent += weightSelectionCam;
        Manager.GetComponent<liftMenager>().gameStartEvent += gameStartCam; 
    }
    

    public void weightSelectionCam()
    {
        Debug.Log("weightSelectionCam() entered");
        transform.position = startCam.position;
        transform.rotation = startCam.rotation;
        // This object, startCam and gameCam each need a Camera component for the field-of-view
        // copy.
        GetComponent<Camera>().fieldOfView = startCam.GetComponent<Camera>().fieldOfView;
    }
    public void gameStartCam()
    {
        Debug.Log("gameStartCam() entered");
        transform.position = gameCam.position;
        transform.rotation = gameCam.rotation;
        GetComponent<Camera>().fieldOfView = gameCam.GetComponent<Camera>().fieldOfView;
    }
}
