/*
 * Drives a second computer racer cube that works like the first, with a random speed set at start
 * and the colour code read from the cube reference each frame. It maps codes 1 to 4 to red, blue,
 * green and cyan. It moves along local x at a frame-rate-independent speed.
 */
using UnityEngine;

public class cubeRaceAI2 : MonoBehaviour {
    public cuberace cube;
    public float Speed_count;
    public int color;
    // Use this for initialization
    void Start () {
        // The value is drawn from 8 to 15 once, so the racer keeps a constant pace for the whole
        // race.
        Speed_count = Random.Range(8f, 15f);
        Debug.Log("speed of AI 2 is " + Speed_count);
    }
	
	// Update is called once per frame
	void Update () {
        color = cube.color;
        if (color == 1)
        {
            GetComponent<Renderer>().material.color = Color.red;
        }
        if (color == 2)
        {
            GetComponent<Renderer>().material.color = Color.blue;
        }
        if (color == 3)
        {
            GetComponent<Renderer>().material.color = Color.green;
        }
        if (color == 4)
        {
            GetComponent<Renderer>().material.color = Color.cyan;
        }
        transform.Translate(Vector3.right * Speed_count * Time.deltaTime);

    }
}
