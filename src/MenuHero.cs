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
		// Moves 0.12 units backward every frame, so its speed follows the frame rate.
		transform.Translate (Vector3.back * 4 * 0.03f);
	}
}
