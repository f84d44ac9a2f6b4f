/*
 * Plays the door open and close sounds when other code asks, picking a random pitch between 0.9
 * and 1.1 each time.
 */
using UnityEngine;

public class PortOPottyScript : MonoBehaviour {

    [SerializeField] public AudioSource open;
	[SerializeField] public AudioSource close;

	public bool isOpen;

	// Use this for initialization
	void Start () {
        isOpen = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void opendoor(){
		open.pitch = Random.Range(0.9f, 1.1f);
		open.Play();
	}
	public void closedoor(){
		close.pitch = Random.Range(0.9f, 1.1f);
		close.Play();
	}


}
