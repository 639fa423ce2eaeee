using UnityEngine;

public class endRace : MonoBehaviour {

    public cuby_2manager man;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Whichever collider enters first is shown as the winner, by its GameObject name.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        man.endingPopup(other.name);
    }
}
