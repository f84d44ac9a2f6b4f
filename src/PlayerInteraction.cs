/*
 * Holds the player-side state. Each frame, Update handles a scene reload on F1, the P-key staged
 * event, the death check and the F-key flashlight. playerHealth acts as accumulated damage:
 * PlayerHeal lowers it by 0.1 every 3.5 s while it is at least 0.1, and PlayerDie fires once it
 * reaches 1, disabling control and reloading a scene after three seconds. Enemies call BeingChased
 * and StopBeingChased to change the VHS effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerInteraction : MonoBehaviour
{

    FirstPersonController fpsControl;
    public float playerHealth;
	postVHSPro vhs;
    [SerializeField]
    postVHSPro playervhs;
    Rigidbody rb;
    CharacterController chara;
	AudioSource flashlightsound;
	Light flashlight;
    /// <summary>
    /// Being static, this flag is shared by every instance and keeps its value across scene loads
    /// within a run.
    /// </summary>
    public static bool checkpunt;
    [SerializeField]
    Canvas VHSCAM;
    public Camera playercam;
    public bool isPlayerEnabled;
    public bool islighton = false;
    public bool cameraMode;
    Canvas Pause;
    public bool canDieBad;
    public bool isDieBad;
    AudioSource retrocreepy;
    AudioSource retrocreepystatic;
    bool retrocreepyplay;
    HighwayBadGuyScript bgscript;
    public float flashlightCharge;
    public bool checkpoint;
    [SerializeField]
    GameObject[] windows;
    // Use this for initialization
    void Start ()
	{
        flashlightCharge = 100;
        // Only the Locked assignment remains in effect.
        Cursor.lockState = CursorLockMode.None;
        Cursor.lockState = CursorLockMode.Locked;
        playercam = GetComponentInChildren<Camera>();
        
            // Level index 1 starts with isPlayerEnabled false until ContinueButton sets it.
            if (Application.loadedLevel == 1)
            {
                isPlayerEnabled = false;

            }

            else
            {
                isPlayerEnabled = true;
            }

        vhs = GetComponentInChildren<postVHSPro>();
        fpsControl = GetComponent<FirstPersonController>();
        rb = GetComponent<Rigidbody>();
        chara = GetComponent<CharacterController>();
        StartCoroutine(PlayerHeal());
        // Level index 5 skips the flashlight lookups, so flashlight and flashlightsound stay
        // unassigned there.
        if (Application.loadedLevel != 5)
        {
            flashlight = GetComponentInChildren<Light>();
            flashlightsound = GameObject.Find("flashlightSFX").GetComponent<AudioSource>();
        }
        // Starts true whatever the Light's enabled state is.
        islighton = true;
    }
	// Update is called once per frame
	void Update () {

        StagedEvent();
        DebugStuff();
        PlayerDie();
        FlashlightToggle();
    }

    void DebugStuff()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }


    public void BeingChased()
    {
        // A lower noise threshold and more bleed mark a chase; StopBeingChased sets 0.944 and 2.
        vhs.tapeNoiseTH = 0.45f;
        vhs.bleedAmount = 4f;
    }

    public void StopBeingChased()
    {
        vhs.tapeNoiseTH = 0.944f;
        vhs.bleedAmount = 2f;
    }

    IEnumerator PlayerHeal()
    {
        while (true)
        {
            // Each 0.1 step takes 3.5 s, so a value of 0.9 needs roughly 28 s to fall near zero.
            if (playerHealth >= 0.1f)
            {
                yield return new WaitForSeconds(3.5f);
                playerHealth -= .1f;
            }

            else
            {
                print("Max Health");
                yield return new WaitForSeconds(3.5f);
            }
        }
    }

    public void PlayerDie()
    {
        // PlayerDie runs every frame, so while the value is 1 or more a new RestartScene starts
        // each frame until the load happens.
        if(playerHealth >= 1)
        {
            chara.enabled = false;
            fpsControl.enabled = false;
            // The rigidbody is handed to physics so the body falls.
            rb.isKinematic = false;
            rb.useGravity = true;
            if(canDieBad && !isDieBad)
            {
                isDieBad = true;
            }
            StartCoroutine(RestartScene());
        }
        
    }

    IEnumerator RestartScene()
    {


        // With canDieBad set, PlayerDie has already set isDieBad, so scene index 4 loads;
        // otherwise the current scene reloads.
        if (canDieBad)
            if (isDieBad)
            {
                yield return new WaitForSeconds(3);
                Application.LoadLevel(4);
                yield return null;
            }

        if (!canDieBad)
        {
            yield return new WaitForSeconds(3);
            Application.LoadLevel(Application.loadedLevel);
            yield return null;
        }
    }

    public void FlashlightToggle()
    {
        if (Input.GetKeyDown(KeyCode.F) && Application.loadedLevel != 5)
        {
            // The same sound plays for both on and off.
            islighton = !islighton;
            if (islighton)
            {
                flashlight.enabled = true;
                flashlightsound.Play();
                
            }

            else if (!islighton)
            {
                flashlight.enabled = false;
                flashlightsound.Play();
            }
        }
    }

    public void ContinueButton()
    {
        isPlayerEnabled = true;
    }

    public void QuitButton()
    {
        Application.Quit();
    }

    void FlashLightBatter()
    {
        // Intensity is charge / 100, so 100 gives 1.0 and 50 gives 0.5; each call drains 0.01
        // while the light is on.
        flashlight.intensity = flashlightCharge / 100;
        if(islighton == true)
        {
            flashlightCharge = flashlightCharge - 0.01f;
        }
    }

    public void StagedEvent()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            GameObject.Find("Farmer").GetComponent<NavMeshAgent>().SetDestination(transform.position);
        }
    }

    public void ToggleVHS()
    {
        // Flips the flag and has VHSTOGGLE apply it to the camera and canvas.
        cameraMode = !cameraMode;
        VHSTOGGLE();
     }
     private void VHSTOGGLE()
    {
        if (cameraMode)
        {
            playervhs.enabled = true;
            VHSCAM.enabled = true;
            playervhs.bleedAmount = 2;
            playervhs.fisheyeOn = true;
        }

        else if(!cameraMode)
        {
            VHSCAM.enabled = false;
            playervhs.enabled = false;
        }
    }

    public void CheckpuntCheck(bool isCheck)
    {
        checkpunt = isCheck;
    }
}
