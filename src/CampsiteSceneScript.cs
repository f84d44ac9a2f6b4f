/*
 * Plays a one-time truck drive-by at the campsite. Start looks up the truck animator, two
 * SceneChangeScript triggers, the audio sources and the story text by object name. TruckDriveBy,
 * also bound to the P key in Update, sets truckhasdrivenby on both triggers, fires the DriveBy
 * animation and starts a timed sound-and-text sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CampsiteSceneScript : MonoBehaviour
{
    private Animator truckanim;
    private AudioSource cue;
    private GameObject truck;
    private AudioSource truckidle;
    private AudioSource truckspeed;
    /// <summary>
    /// Set on the first TruckDriveBy call, so later calls, including repeated P presses, do
    /// nothing.
    /// </summary>
    private bool hashappened;
    private Text storytext;
    private SceneChangeScript scenechange;
    private SceneChangeScript scenechange2;


    void Start()
    {
        truck = GameObject.Find("Truck");
        scenechange = GameObject.Find("Level Trigger").GetComponent<SceneChangeScript>();
        scenechange2 = GameObject.Find("Level Triggerdos").GetComponent<SceneChangeScript>();
        truckanim = GameObject.Find("Truck").GetComponent<Animator>();
        truckidle = GameObject.Find("Truck Idle").GetComponent<AudioSource>();
        truckspeed = GameObject.Find("Truck Speed").GetComponent<AudioSource>();
        storytext = GameObject.Find("StoryText").GetComponent<Text>();
        cue = GameObject.Find("Third Cue").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        //temporary cutscene testing
        if(Input.GetKeyDown(KeyCode.P))
        {
            TruckDriveBy();
        }

    }


    public void TruckDriveBy()
    {
        if(!hashappened)
        {
            scenechange.truckhasdrivenby = true;
            scenechange2.truckhasdrivenby = true;
            hashappened = true;
            truckanim.SetTrigger("DriveBy");
            print("This should work wtf");
            StartCoroutine(trucksounds());

        }


    }

    /// <summary>
    /// Timeline from the drive-by: at 3 s the cue and the idle engine start, at 20 s the speeding
    /// sound plays and the story line appears, and at 25 s the text is cleared.
    /// </summary>
    IEnumerator trucksounds()
    {
        yield return new WaitForSeconds(3f);
        cue.Play();
        truckidle.Play();
        yield return new WaitForSeconds(17);
        truckspeed.Play();
        storytext.text = "That was unsettling.. I need to get out of here.";
        yield return new WaitForSeconds(5f);
        storytext.text = string.Empty;
    }


}
