/*
 * Runs the opening scene. It attaches the clock sound to the intro camera and plays a fade-in and
 * a drone on a timer. It loads scene 2 after 132 seconds, or one second after Enter is pressed,
 * with a fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroHighwaySceneScript : MonoBehaviour
{
    private GameObject introMusic;
    private GameObject introcam;
    [SerializeField] private AudioSource narrator;
    [SerializeField] private AudioSource drone;
    [SerializeField] private Animator fadein;
    [SerializeField] private AudioSource ixvatec;
    // Start is called before the first frame update
    void Start()
    {
        // WaitForSeconds runs on scaled time, so a time scale left at 0 by an earlier scene would
        // stall both coroutines.
        Time.timeScale = 1;
        introMusic = GameObject.Find("CloclTick");
        introcam = GameObject.Find("IntroCam");
        introMusic.transform.position = introcam.transform.position;
        introMusic.transform.SetParent(introcam.transform);
        StartCoroutine(temporaryscene());
    }


    IEnumerator temporaryscene()
    {
        fadein.SetTrigger("Fade");

        // Timeline: the drone starts at 68 s, then 6 s and 58 s more pass, so loading happens at
        // 132 s.
        yield return new WaitForSeconds(68);
        drone.Play();
        yield return new WaitForSeconds(6);
        
        


        yield return new WaitForSeconds(58);



        Application.LoadLevel(2);

    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            StartCoroutine(Scenefade());
        }
    }

    IEnumerator Scenefade()
    {
        fadein.SetTrigger("FadeOut");
        yield return new WaitForSeconds(1);
        Application.LoadLevel(2);

    }







}
