/*
 * Handles pausing in scene index 1. Escape toggles a pause state that frees and shows the cursor,
 * disables the first-person controller and both interaction scripts, shows the pause canvas, plays
 * pause music and sets timeScale to 0; unpausing reverses each step. ExitButton resets time and
 * audio before reloading the current scene. ToggleVHS switches the postVHSPro effect.
 */
using UnityEngine;

using UnityStandardAssets.Characters.FirstPerson;

public class pauseScript : MonoBehaviour
{

    [SerializeField]
    GameObject pauseCanvas;
    [SerializeField]
    FirstPersonController fpsControl;
    [SerializeField]
    PlayerInteraction pint;
    [SerializeField]
    ItemInteraction iint;
    [SerializeField]
    AudioSource pauseMusic;
    [SerializeField]
    AudioListener camlisten;
    [SerializeField]
    postVHSPro vhs;

    /// <summary>
    /// Only isVHS has the initializer true; isPaused and isIngame start false.
    /// </summary>
    public bool isPaused, isIngame, isVHS = true;

    void Start()
    {
        // In other scenes isIngame stays false, so Escape does nothing.
        if(Application.loadedLevel == 1)
        {
            isIngame = true;
        }
    }

    void Update()
    {
        if (isIngame)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TogglePause();
            }
        }
    }

    public void TogglePause()
    {
        isPaused = !isPaused;
        if (isPaused)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            fpsControl.enabled = false;
            pauseCanvas.SetActive(true);
            pint.enabled = false;
            iint.enabled = false;
            pauseMusic.Play();
            // ignoreListenerPause lets this source keep playing after AudioListener.pause silences
            // the rest.
            pauseMusic.ignoreListenerPause = true;
            AudioListener.pause = true;
            // With timeScale 0, WaitForSeconds coroutines and time-scaled movement stop, while
            // Update and the Escape check still run.
            Time.timeScale = 0f;
        }
        else if(!isPaused)
        {
            Cursor.lockState = CursorLockMode.Locked;
            // Of the two lockState writes, the Confined one is the one left in effect.
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = false;
            pauseCanvas.SetActive(false);
            Time.timeScale = 1f;
            fpsControl.enabled = true;
            pint.enabled = true;
            iint.enabled = true;
            pauseMusic.Stop();
            AudioListener.pause = false;
        }
    }

    public void ContinueButton()
    {
        TogglePause();
    }

    public void ExitButton()
    {
        // timeScale and the listener pause persist across scene loads, so they are reset before
        // the reload.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ToggleVHS()
    {
        isVHS = !isVHS;
        if(isVHS)
        {
            vhs.enabled = true;
        }
        else if(!isVHS)
        {
            vhs.enabled = false;
        }
    }
}
