/*
 * Keeps the intro listener as the only enabled audio listener for 16 seconds, then activates the
 * player object and switches listening to the player's listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndLevelIntroCamScript : MonoBehaviour
{
    private GameObject player;
    [SerializeField] private AudioListener intro;
    [SerializeField] private AudioListener fps;


    // Start is called before the first frame update
    void Start()
    {
        intro.enabled = true;
        fps.enabled = false;
        player = GameObject.Find("FPSController");
        StartCoroutine(introstuff());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator introstuff()
    {
        intro.enabled = true;
        fps.enabled = false;
        yield return new WaitForSeconds(16);
        // player is found in Start, and GameObject.Find returns only active objects, so the player
        // must be active at that point.
        player.SetActive(true);
        intro.enabled = false;
        fps.enabled = true;
    }
}
