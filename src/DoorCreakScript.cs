/*
 * Creaks only on slow motion. Speeds from 0.01 to 0.3 play the child clip; faster swings or rest
 * stop it.
 */
using UnityEngine;

public class DoorCreakScript : MonoBehaviour {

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
            // Example: a speed of 0.2 creaks, while 0.5 is silent.
            if(rb.velocity.magnitude <= 0.3f)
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


        else
        {
            doorcreak.Stop();
        }
    }
}
