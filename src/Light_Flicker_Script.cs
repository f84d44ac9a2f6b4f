/*
 * Flickers the serialized light's intensity between 0.7 and 1 every 0.02 to 0.04 seconds. The
 * flicker pauses while this object's renderer is not visible to any camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Light_Flicker_Script : MonoBehaviour
{
    [SerializeField]
    Light boobs;
    [SerializeField]
    GameObject[] vagina;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(flicker());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator flicker()
    {
        while(true)
        {
            yield return new WaitForSeconds(Random.Range(0.02f, 0.04f));
            boobs.intensity = Random.Range(0.7f, 1f);
        }
    }

    void OnBecameInvisible()
    {
        StopAllCoroutines();
    }

    void OnBecameVisible()
    {
        // Stopping first keeps a second flicker loop from running alongside one that is still
        // going.
        StopAllCoroutines();
        StartCoroutine(flicker());
    }
}
