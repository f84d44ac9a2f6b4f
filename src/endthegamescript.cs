/*
 * Final sequence, run on the player's first entry into this trigger. The level fade plays its end
 * trigger. Six seconds later the fade animator is disabled and the stop-tape object appears. The
 * music, breathing, clock and crying sounds stop, a drone starts and movement is disabled. After
 * that, any key press quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class endthegamescript : MonoBehaviour
{
    [SerializeField] private Animator levelFade;
    [SerializeField] private GameObject stopTape;
    [SerializeField] private AudioSource jonmusic;
    [SerializeField] private FirstPersonController fp;
    [SerializeField] private AudioSource breathing;
    [SerializeField] private AudioSource clock;
    [SerializeField] private AudioSource tapedrone;
    [SerializeField] private AudioSource cry;
    private bool hasHap;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && !hasHap)
        {
            hasHap = true;
            levelFade.SetTrigger("end");
            StartCoroutine(end());
        }
    }

    IEnumerator end()
    {
        yield return new WaitForSeconds(6f);
        levelFade.enabled = false;
        stopTape.SetActive(true);
        StartCoroutine(endgame());

        jonmusic.Stop();
        breathing.Stop();
        clock.Stop();
        tapedrone.Play();
        fp.enabled = false;
        cry.Stop();
    }

    /// <summary>
    /// Yields before each check, so polling begins the frame after end starts it. It keeps waiting
    /// until a key is pressed.
    /// </summary>
    IEnumerator endgame()
    {
        while (true)
        {
            yield return null;
            if (Input.anyKeyDown)
            {

                Application.Quit();
            }

        }



    }


}
