using UnityEngine;

public class MenuHero : MonoBehaviour
{
	public Vector3 heroStart;
	// Use this for initialization
	void Start ()
	{
		heroStart = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves backward 0.12 units per frame at 60 frames a second (7.2 units a second).
		transform.Translate (Vector3.back * 4 * 0.03f * Time.deltaTime * 60);
	}
}
