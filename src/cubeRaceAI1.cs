/*
 * Drives a computer racer cube. It picks a random speed once at start, then on each frame copies
 * the colour code from the cube reference, paints itself to match, and slides along its local x
 * axis. Codes other than 1 to 4 leave the material unchanged.
 */
using UnityEngine;

public class cubeRaceAI1 : MonoBehaviour {
    public cuberace cube;
    public float Speed_count;
    public int color;
    // Use this for initialization
    void Start () {
        // The speed is in units per second, because Update scales it by deltaTime. A roll of 12
        // covers 12 units each second.
        Speed_count = Random.Range(8f, 15f);
        Debug.Log("speed of AI 1 is "+Speed_count);
    }
	
	// Update is called once per frame
	void Update () {
        color = cube.color;
        if (color == 1)
        {
            GetComponent<Renderer>().material.color = Color.blue;
        }
        if (color == 2)
        {
            GetComponent<Renderer>().material.color = Color.green;
        }
        if (color == 3)
        {
            GetComponent<Renderer>().material.color = Color.red;
        }
        if (color == 4)
        {
            GetComponent<Renderer>().material.color = Color.yellow;
        }
        transform.Translate(Vector3.right * Speed_count * Time.deltaTime);
    }
}
