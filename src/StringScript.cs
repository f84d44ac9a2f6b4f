/*
 * Plays the strings cue through the player's ItemInteraction the first time a Player-tagged
 * collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class StringScript : MonoBehaviour
{
    GameObject player;
    ItemInteraction playerint;
    bool audioisPlaying;
    // Use this for initialization
    void Start ()
    {
        player = GameObject.Find("FPSController");
        playerint = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player" && audioisPlaying == false)
        {
            // The flag is set before the call, so later entries do nothing.
            audioisPlaying = true;
            playerint.PlayStrings();
        }

    }
}
