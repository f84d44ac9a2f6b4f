/*
 * Ends the game the first time the player enters this trigger. All audio is paused except the
 * ending cue, the player controller is disabled, a canvas is shown, and scene 5 loads after 33
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class endgameScript : MonoBehaviour
{
    private bool hasHap;
    [SerializeField] private GameObject canvas;
    [SerializeField] private AudioSource endgameCue;
    [SerializeField] private FirstPersonController fpc;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && !hasHap)
        {
            // ignoreListenerPause is set before the global pause, so this cue alone can still
            // play.
            endgameCue.ignoreListenerPause = true;
            AudioListener.pause = true;
            hasHap = true;
            fpc.enabled = false;
            endgameCue.Play();
            canvas.SetActive(true);

            StartCoroutine(GoToCredits());
            GameObject.Find("NewFarmer").SetActive(false);
        }
    }

    IEnumerator GoToCredits()
    {
        yield return new WaitForSeconds(33);
        // AudioListener.pause is a static setting, so it is cleared before loading, or the next
        // scene would start silent.
        AudioListener.pause = false;
        Application.LoadLevel(5);
    }
}
