/*
 * Keeps one background-music object alive across scene loads and, when DestroyObject runs as a
 * coroutine, fades this object's own audio source down in 0.1 steps. It then finds the object
 * named "Endsound", plays it and fades it up the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGSoundDontDestroy : MonoBehaviour
{
    public static BGSoundDontDestroy _instance;
    public AudioSource EndMenuSound;

    [Range(0.1f, 0.5f)]
    public float Speed = 0.1f;

    void Awake()
    {
        EndMenuSound.volume = 0;
        // A later copy removes itself, so only the first instance survives scene changes.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            transform.parent = null;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public IEnumerator DestroyObject()
    {
        while (this.GetComponent<AudioSource>().volume > 0)
        {
            yield return new WaitForSeconds(Speed);
            this.GetComponent<AudioSource>().volume -= 0.1f;
        }
        StartCoroutine("RiseEndingMenuSound");
    }

    public IEnumerator RiseEndingMenuSound()
    {
        EndMenuSound = GameObject.Find("Endsound").GetComponent<AudioSource>();
        EndMenuSound.Play();
        // Adds 0.1 every Speed seconds until the volume passes 0.8.
        while (EndMenuSound.volume <= 0.8f)
        {
            yield return new WaitForSeconds(Speed);
            EndMenuSound.volume += 0.1f;
        }
    }
}
