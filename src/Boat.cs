using UnityEngine;

public class Boat : MonoBehaviour
{
	
	float orgY;
	float waveSpeed = 1f;
	float moveDis = 0.2f;
	
	// Use this for initialization
	void Start ()
	{
		orgY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Bobs 0.2 units around the start height while rolling ±3 degrees, with the roll leading
		// the bob by 1.5 radians.
		transform.position = new Vector3 (transform.position.x, orgY + moveDis * Mathf.Sin (Time.time * waveSpeed), transform.position.z);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y,
			3f * Mathf.Sin (Time.time * waveSpeed + 1.5f));
	}
}
