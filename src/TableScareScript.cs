/*
 * Plays a wood-breaking sound the first time the player enters this trigger; hashappened keeps it
 * from playing again.
 */
using UnityEngine;

public class TableScareScript : MonoBehaviour {
    [SerializeField] AudioSource breakwood;
    bool hashappened;
	// Use this for initialization
	void Start () {
        hashappened = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && !hashappened)
        {
            hashappened = true;
            breakwood.Play();
        }
    }

}
