/*
 * Runs a timed intro in which a coroutine shows the play text, enables the VHS effect, plays
 * sounds, shows credits and triggers a fade, then loads the "IntroHighway" scene in the
 * background. The clock tick's audio is kept alive across scene loads. Update checks for a left
 * click while canClick is true and then loads level 1 directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayScript : MonoBehaviour {
	bool canClick;
	[SerializeField] private Text playText;
	[SerializeField] private AudioSource scytheIntro;
    [SerializeField] private AudioSource kyle;
    [SerializeField] private AudioSource clockTick;
	[SerializeField] private GameObject ScytheLogo;
	[SerializeField] private postVHSPro vhs;
	[SerializeField] private MeshRenderer gameLogo;
	[SerializeField] private AudioSource strings;
	[SerializeField] private AudioSource jumpscare;
	[SerializeField] private AudioSource gamemusic;
	[SerializeField] private AudioSource gong;
    [SerializeField] private AudioSource germanSong;
	[SerializeField] private Text credits;
	[SerializeField] private Text description;
	[SerializeField] private Text descriptionTwo;
	[SerializeField] private Animator fadeanim;
	// Use this for initialization
	void Start () {
		StartCoroutine(Play());
		// Without this, the clock tick would be destroyed when the scene loaded at the end of Play
		// replaces this one.
		DontDestroyOnLoad(clockTick);
	}
	
	// Update is called once per frame
	void Update () {
		if (canClick == true)
       		{
           		CanClickMouse();
       		}
	}
	IEnumerator Play(){
		yield return new WaitForSeconds(3f);
		playText.enabled = true;
		yield return new WaitForSeconds(2.5f);
		vhs.enabled = true;
		yield return new WaitForSeconds(1f);
        kyle.Play();
		yield return new WaitForSeconds(.5f);
		playText.enabled = false;
        // The delays add up so that the clock ticks at 53 s after Start, credits appear at 57.4 s,
        // the fade starts at 65.4 s and the scene load begins at 67.4 s.
        yield return new WaitForSeconds(46);
        clockTick.Play();
        yield return new WaitForSeconds(2.4f);
		yield return new WaitForSeconds(2f);
		credits.enabled = true;
		yield return new WaitForSeconds(8f);
		credits.enabled = false;
		fadeanim.SetTrigger("Fade");
		yield return new WaitForSeconds(2f);
		StartCoroutine(loadtest());
	}

	 void CanClickMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(1);
        }
    }
    IEnumerator loadtest()
    {
        AsyncOperation asyncload = SceneManager.LoadSceneAsync("IntroHighway");
        // Yielding null each frame lets the load run in the background until isDone is true.
        while (!asyncload.isDone)
        {
            yield return null;
        }
    }
}
