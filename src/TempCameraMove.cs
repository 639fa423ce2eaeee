/*
 * Moves the object with the keyboard each frame. W, A, S and D move it along its own axes at speed
 * units a second. The up and down arrows pitch it about its local x axis, and the left and right
 * arrows turn it about the world y axis at rotateSpeed degrees a second.
 */
using UnityEngine;

public class TempCameraMove : MonoBehaviour
{
	public float speed = 200f;
	public float rotateSpeed = 40f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey ("w")) {
			transform.Translate (Vector3.forward * speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey ("s")) {
			transform.Translate (Vector3.back * speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey ("a")) {
			transform.Translate (Vector3.left * speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey ("d")) {
			transform.Translate (Vector3.right * speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey (KeyCode.UpArrow)) {
			transform.Rotate (Vector3.left * rotateSpeed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			transform.Rotate (Vector3.right * rotateSpeed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			// Turning in world space keeps the turn about the vertical axis even after the object
			// has been pitched.
			transform.Rotate (Vector3.down * rotateSpeed * Time.deltaTime, Space.World);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Rotate (Vector3.up * rotateSpeed * Time.deltaTime, Space.World);
		}
	}
}
