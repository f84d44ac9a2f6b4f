/*
 * Flickers a campfire light by choosing a new random intensity between 0.1 and 1 every tenth of a
 * second, for as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampfireLightScript : MonoBehaviour
{
    new Light light;
    // Start is called before the first frame update
    void Start()
    {
        light = GetComponent<Light>();
        StartCoroutine(lightflicker());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator lightflicker()
    {
        while(true)
        {
        yield return new WaitForSeconds(0.1f);
        light.intensity = Random.Range(0.1f, 1f);
        }
    }
}
