/*
 * Plays the creak clip on a child AudioSource while the Rigidbody moves at 0.01 or more units per
 * second. The clip is started only when it is not already playing and stops as soon as the body
 * comes to rest.
 */
using UnityEngine;

public class ClosetSound : MonoBehaviour {
    

    AudioSource doorcreak;
    Rigidbody rb;
    Vector3 pos;

	// Use this for initialization
	void Start () {
        doorcreak = GetComponentInChildren<AudioSource>();
        rb = GetComponent<Rigidbody>();
	}

    void Update()
    {
        if (rb.velocity.magnitude >= 0.01f)
        {
            if (!doorcreak.isPlaying)
            {
                doorcreak.Play();
            }
        }


        else
        {
            doorcreak.Stop();
        }
    }
}
