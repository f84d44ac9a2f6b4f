/*
 * When anything of any tag first enters this trigger, it finds three scene objects by name to
 * start the ending creep, play an audio source and show the first mask.
 */
using UnityEngine;

public class TriggerEndBGScript : MonoBehaviour {
    bool hasHap;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (!hasHap)
        {
            // The flag is set before the lookups, so if any Find fails, the trigger is still
            // spent.
            hasHap = true;
            GameObject.Find("end farmer").GetComponent<BadGuyEndScript>().startcreep();
            GameObject.Find("myers").GetComponent<AudioSource>().Play();
            GameObject.Find("im gay").GetComponent<KillerTextScript>().firstmask();
        }
    }
}
