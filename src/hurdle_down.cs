/*
 * When a Hero-tagged object hits this collider, plays the parent hurdle's Hit animation, turns off
 * the mesh collider so it triggers once, and plays the Hurdle object's sound.
 */
using UnityEngine;

public class hurdle_down : MonoBehaviour {

	private Animator anim;
	public GameObject parentHurdle;
	public GameObject hurdleSound;
	// Use this for initialization
	void Start () {
		anim = parentHurdle.GetComponent<Animator> ();
		hurdleSound = GameObject.Find("Hurdle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision )
	{
		if (collision.gameObject.tag == "Hero") {
			anim.Play ("Hit");
			GetComponent<MeshCollider> ().enabled = false;
			hurdleSound.GetComponent<AudioSource> ().Play ();

		}
	}
}
