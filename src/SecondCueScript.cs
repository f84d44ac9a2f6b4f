/*
 * Looks up the second-cue audio and the clerk script at Start; LightCueTrig plays the cue and
 * marks it as having happened.
 */
using UnityEngine;

public class SecondCueScript : MonoBehaviour
{
    AudioSource secondCue;
    bool hasHappened;
    ClerkDisappearScript clerk;

    void Start()
    {
        secondCue = GameObject.Find("Second Cue").GetComponent<AudioSource>();
        clerk = GameObject.Find("Clerk Disappear Trigger").GetComponent<ClerkDisappearScript>();
    }

    void Update()
    {

    }


    public void LightCueTrig()
    {
        hasHappened = true;
        secondCue.Play();
    }

}
