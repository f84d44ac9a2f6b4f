/*
 * Toggles a TV on and off by setting its sound volume and enabling the screen renderer and two
 * lights found by name in Start. The sound is silenced with volume 0 rather than stopped, so
 * ToggleTV only changes the volume.
 */
using UnityEngine;

public class MotelTVScript : MonoBehaviour
{
    bool tvON;
    AudioSource tvSound;
    MeshRenderer screen;
    Light light;
    Light spotlight;

    // Start is called before the first frame update
    void Start()
    {
        tvSound = GetComponentInChildren<AudioSource>();
        screen = GameObject.Find("TVON").GetComponent<MeshRenderer>();
        spotlight = GameObject.Find("Tv Spotlight").GetComponent<Light>();
        light = GameObject.Find("tv ambient light").GetComponent<Light>();
        tvSound.volume = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void ToggleTV()
    {
        // tvON starts false, so the first call turns the TV on with volume 0.25.
        tvON = !tvON;
        if(tvON)
        {
            tvSound.volume = 0.25f;
            screen.enabled = true;
            light.enabled = true;
            spotlight.enabled = true;
        }
        else if(!tvON)
        {
            tvSound.volume = 0.0f;
            screen.enabled = false;
            light.enabled = false;
            spotlight.enabled = false;
        }
    }
}
