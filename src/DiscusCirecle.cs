using UnityEngine;
using UnityEngine.UI;

public class DiscusCirecle : MonoBehaviour {
	public GameObject Hero;

	// Update is called once per frame
	void Update () {

		// Follows only the hero's yaw, keeping this object's own x and z tilt.
		gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, Hero.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
	}
}
