/*
 * Plays the opening scene. Start finds the cameras, player components and sounds by object name,
 * then a coroutine plays the strings and blocks item use for 20 seconds. After that it hands
 * control to the first-person camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampfireIntroCamScript : MonoBehaviour
{
    Camera introcam;
    Camera playercam;
    PlayerInteraction fpsControl;
    ItemInteraction itemint;
    AudioSource strings;
    AudioSource jump;

    // Start is called before the first frame update
    void Start()
    {
        introcam = GameObject.Find("Intro Cam").GetComponent<Camera>();
        playercam = GameObject.Find("FirstPersonCharacter").GetComponent<Camera>();
        fpsControl = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
        itemint = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
        strings = GameObject.Find("horrorise").GetComponent<AudioSource>();
        jump = GameObject.Find("jumpy").GetComponent<AudioSource>();
        StartCoroutine(IntroScene());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator IntroScene()
    {
        strings.Play();
        itemint.enabled = false;
        yield return new WaitForSeconds(20f);

        // The intro camera is disabled before the player camera comes on. Then movement and item
        // interaction are switched back on together.
        introcam.enabled = false;
        playercam.enabled = true;
        fpsControl.isPlayerEnabled = true;
        itemint.enabled = true;

    }
}
