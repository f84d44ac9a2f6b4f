/*
 * Tracks a character's health, subtracting 25 each time its trigger meets the object named
 * "Trevor@Idle", while Update watches for health reaching zero. Death runs once, guarded by
 * trevIsDead: it stops the breathing sound, plays the death animation, halts navigation and starts
 * EndGame, which waits, disables player control, fades out and quits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;

public class playerMacheteScript : MonoBehaviour {

    [SerializeField] private AudioSource slash;
	[SerializeField] private AudioSource trevorBreath;
    [SerializeField] private Animator anim;
    [SerializeField] private NavMeshAgent nav;
    [SerializeField] private Animator playerfade;
    [SerializeField] private FirstPersonController fpc;

    public int trevorHealth;
    public bool trevIsDead;
    // Use this for initialization
    void Start () {
        trevorHealth = 100;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Four hits take health from 100 to 0, and the flag keeps this block from running again on
		// every later frame.
		if(trevorHealth <= 0 && trevIsDead == false){
			trevIsDead = true;
			trevorBreath.Stop();
			anim.SetTrigger("Die");
			nav.Stop();
           nav.enabled = false;
            StartCoroutine(EndGame());
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.name == "Trevor@Idle"){
			print("You hit the player");
			slash.Play();
			trevorHealth -= 25;
		}
	}

    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(7f);
        fpc.enabled = false;
        playerfade.SetTrigger("Fadeout");
        yield return new WaitForSeconds(7f);
        Application.Quit();
    }
}
