using UnityEngine;


public class FBCanvasScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this canvas alive across scene loads. Each load of a scene holding it adds another
		// copy.
		DontDestroyOnLoad (gameObject);    
	}
	

}
