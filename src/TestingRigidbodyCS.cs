using UnityEngine;
using UnityEngine.SceneManagement;

public class TestingRigidbodyCS : MonoBehaviour
{
	
	GameObject ball1;
	
	// Use this for initialization
	void Start(){
		ball1 = GameObject.Find("Sphere1");
		LeanTween.rotateAround(ball1,Vector3.forward,-90f,1f);
		// Repeat -1 loops the move indefinitely, and the delay starts it after the one-second
		// rotation.
		LeanTween.move(ball1,new Vector3(2f,0f,7f),1f).setDelay(1f).setRepeat(-1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
