/*
 * Controls a light the player can toggle and a one-time scare. The first time the light is
 * switched off, or the first JumpScare call, plays the second cue sound; JumpScare also spawns a
 * prefab at the spawn point. Both paths share hasHappened, so only the first of them fires the
 * cue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MurderLightScript : MonoBehaviour
{
    [SerializeField]
    private GameObject itemToDestroy;

    [SerializeField]
    private GameObject itemToSpawn;

    [SerializeField]
    private GameObject spawnpoint;

    Animator cardrive;
    AudioSource cardrivesfx;

    ItemInteraction item;

    public bool clerkVanish;
    private bool isLightOn;
    Light light;
    /// <summary>
    /// Shared one-shot flag: once ToggleLight has played the cue, JumpScare no longer spawns its
    /// object either.
    /// </summary>
    bool hasHappened;
    AudioSource secondCueJump, womanScream;

    // Start is called before the first frame update
    void Start()
    {
        secondCueJump = GameObject.Find("Second Cue").GetComponent<AudioSource>();
        womanScream = GameObject.Find("WomanScream").GetComponent<AudioSource>();
        light = GetComponentInChildren<Light>();
        // The light starts off and isLightOn starts false, so the flag and the light stay in step
        // for ToggleLight.
        light.enabled = false;
        item = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
        StartCoroutine(delaystart());
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void ToggleLight()
    {
        isLightOn = !isLightOn;
        // The cue plays only when the light is switched off, so the first switch on is silent.
        if (isLightOn)
        {
            light.enabled = true;
        }
        else if (!isLightOn)
        {
            if (!hasHappened)
            {
                hasHappened = true;
                secondCueJump.Play();
                print("BIG SCARE!");
            }
            light.enabled = false;
        }
    }

    public void JumpScare()
    {
        if (!hasHappened)
        {
            hasHappened = true;
            secondCueJump.Play();
            Instantiate(itemToSpawn, spawnpoint.transform.position, spawnpoint.transform.rotation);
        }
    }

    IEnumerator CarDriveAway()
    {
        yield return new WaitForSeconds(17f);
        Destroy(itemToDestroy);
        cardrivesfx.Play();
        cardrive.SetTrigger("Drive");
    }

    IEnumerator delaystart()
    {
        yield return new WaitForSeconds(1);
    }
}
