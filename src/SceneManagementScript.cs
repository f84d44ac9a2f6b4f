/*
 * Drives the level flow: the intro camera, the handover to the playable character, midnight mode,
 * the power cut before the police arrive, and the timed jump to level 3. Start branches on the
 * build index. Level 1 forces midnight mode, level 0 reloads into level 1 if isMidnight is already
 * set, and levels 4 and 5 leave after 65 seconds. Key presses are ignored until canInterface turns
 * true 5 seconds in. After that, the first key starts the intro and the third key skips it; if
 * nobody skips, the intro ends by itself 55 seconds after the first key.
 */
using UnityEngine;
using System.Collections;
using System;

public class SceneManagementScript : MonoBehaviour {
    public string time;
    public bool isMidnight;
    [SerializeField] private GameObject introcam;
    [SerializeField] private GameObject player;
    [SerializeField] private Animator introcamanim;
    [SerializeField] private AudioSource levelMusic;

    [SerializeField]
    private LightScript[] lytscript;

    /// <summary>
    /// Seconds left after the power cut. PoliceCountdown decrements it once a second and stops at
    /// zero, so 300 gives about five minutes.
    /// </summary>
    public int countdown = 300;
    /// <summary>
    /// Counts key presses while intro input is accepted. It is never reset.
    /// </summary>
    public int hitt;

    public bool hasHapMusic;
    public bool canInterface;
    
    [SerializeField] private AudioSource carCrash;

    [SerializeField] private GameObject[] tvscreens;
    [SerializeField] private AudioSource powerdown;
    [SerializeField] private AudioSource powerdowncue;
    [SerializeField] private Light[] levelLights;


    [SerializeField] private GameObject carcrashScene;

    [SerializeField] private GameObject policeCar;
    [SerializeField] private Animator copanim;


    [SerializeField] private GameObject badguy;
    [SerializeField] private GameObject[] badguyspawns;

	// Use this for initialization
	void Start () {
        StartCoroutine(Interface());
        if (Application.loadedLevel == 1)
        {
            GameObject.Find("3D Skybox Camera").GetComponent<SkyboxScript>().isIntroToggle(true);
            isMidnight = true;
            player.GetComponent<pauseScript>().isIngame = true;
        }

        // Start sets isMidnight only in level 1, so this branch runs only when the flag is already
        // true as level 0 starts.
        if (Application.loadedLevel == 0 && isMidnight)
        {
            Application.LoadLevel(1);
        }

        // Replaces any Animator assigned in the Inspector, and requires policeCar to be set in
        // every level that uses this script.
        copanim = policeCar.GetComponent<Animator>();

        if(Application.loadedLevel == 5 || Application.loadedLevel == 4)
            StartCoroutine(Killermode());
	}
	
	// Update is called once per frame
	void Update () {
        // In midnight mode the intro input is skipped entirely.
        if (!isMidnight && canInterface)
        {
            if (Input.anyKeyDown)
            {
                hitt++;

                if (!hasHapMusic)
                {
                    introcamanim.SetTrigger("Start");
                    StartCoroutine(introcamscript());
                    hasHapMusic = true;
                }

                // hasHapMusic is set on the first press, so the third press skips the intro. Every
                // later press repeats the same activation.
                if (hitt >= 3 && hasHapMusic)
                {
                    introcam.SetActive(false);
                    player.SetActive(true);
                    player.GetComponent<pauseScript>().isIngame = true;
                }

            }
        }
	}

    IEnumerator introcamscript()
    {
        // isMidnight is read only once, when the coroutine starts. After 55 seconds the player is
        // activated even if the intro was already skipped.
        if (!isMidnight)
        {
            yield return new WaitForSeconds(5f);
            levelMusic.Play();
            yield return new WaitForSeconds(50f);
            introcam.SetActive(false);
            player.SetActive(true);
            GameObject.Find("3D Skybox Camera").GetComponent<SkyboxScript>().isIntroToggle(true);
            player.GetComponent<pauseScript>().isIngame = true;
        }
    }

    IEnumerator Interface()
    {
        yield return new WaitForSeconds(5f);
        canInterface = true;
    }

    /// <summary>
    /// The crash sound and crash scene appear at once; the power cut follows 5 seconds later in
    /// PoliceCountdown.
    /// </summary>
    public void startpolice()
    {
        StartCoroutine(PoliceCountdown());
        carCrash.Play();
        carcrashScene.SetActive(true);
    }

    IEnumerator PoliceCountdown()
    {
        yield return new WaitForSeconds(5f);
        powerdown.Play();
        foreach(LightScript i in lytscript)
        {
            i.enabled = false;
        }

        foreach(Light l in levelLights)
        {
            l.enabled = false;
        }

        // AudioSource.Play restarts a clip that is already playing, so the cue is heard once after
        // the last screen is switched off.
        foreach (GameObject t in tvscreens)
        {
            t.SetActive(false);
            powerdowncue.Play();
        }

        // Ticks once per second until countdown reaches zero. The extra yield only adds a
        // one-frame delay to each tick.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            countdown--;
            if(countdown > 0)
            {
                yield return null;
            }

            else if(countdown <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reaching zero in PoliceCountdown does not call this; the police only appear when CopsAppear
    /// is invoked.
    /// </summary>
    public void CopsAppear()
    {
        policeCar.SetActive(true);
        copanim.SetTrigger("Police");
    }

    IEnumerator Horde()
    {
        while (true)
        {
            // Integer Random.Range(2, 5) waits 2, 3 or 4 seconds between spawns.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5));
            Instantiate(badguy, badguyspawns[UnityEngine.Random.Range(0, badguyspawns.Length)].transform.position, Quaternion.identity);
            print("Spawned a new slasher");
        }
    }

    public void MidnightCheck()
    {
        // True only during local hour 0, from 00:00 to 00:59.
        if(DateTime.Now.Hour < 1)
        {
            print("It's Midnight, precisely " + DateTime.Now);
            isMidnight = true;
        }

        else
        {
            print("It's not midnight, it's " + DateTime.Now);
        }
    }

    IEnumerator Killermode()
    {
        yield return new WaitForSeconds(65);
        Application.LoadLevel(3);
    }
}
