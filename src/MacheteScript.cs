/*
 * When a collider tagged Player enters its trigger, adds a random 0.2 to 0.3 to the player's
 * playerHealth, plays the knife sound and triggers the woman scream. References are found by
 * object name in Start, so objects named FPSController and WomanScream must exist then.
 */
using UnityEngine;

public class MacheteScript : MonoBehaviour
{
    AudioSource knife;
    PlayerInteraction playerint;
    WomanScreamScript screamScript;

    // Start is called before the first frame update
    void Start()
    {
        knife = GetComponentInChildren<AudioSource>();
        playerint = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
        screamScript = GameObject.Find("WomanScream").GetComponent<WomanScreamScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            // Each hit adds to playerHealth; for instance, three hits of 0.25 add 0.75.
            playerint.playerHealth = playerint.playerHealth + Random.Range(0.2f, 0.3f);
            print("You just got hit!");
            knife.Play();
            screamScript.WomanScream();
        }
    }
}
