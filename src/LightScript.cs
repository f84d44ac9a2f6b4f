/*
 * Drives a child Light from the isLightOn flag every frame, so ToggleLight only flips the flag. At
 * Start, a random draw switches the light off about half the time.
 */
using UnityEngine;

public class LightScript : MonoBehaviour
{
    int rand;
    public bool isLightOn;
    Light light;

    // Start is called before the first frame update
    void Start()
    {
        light = GetComponentInChildren<Light>();
        isLightOn = true;
        // Random.Range with ints excludes the maximum, so rand is 1 or 2; randomizelight turns the
        // light off only when rand is 1.
        rand = Random.Range(1, 3);
        randomizelight();
    }

    // Update is called once per frame
    void Update()
    {
        LightSwitch();
    }
   
    public void ToggleLight()
    {
        isLightOn = !isLightOn;
    }

    public void LightSwitch()
    {
        if (isLightOn)
        {
            light.enabled = true;
        }
        else if (!isLightOn)
        {
            light.enabled = false; ;
        }
    }

    public void randomizelight()
    {
        if (rand < 2)
        {
            light.enabled = false;
            isLightOn = false;
        }
    }
}
