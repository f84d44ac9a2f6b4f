/*
 * Plays a fixed truck start-up when the scene loads. The truck's lights start off, and one
 * coroutine switches them on, starts the Highway animation and plays sounds on a timer before
 * destroying the truck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HighwayTruckScript : MonoBehaviour
{
    [SerializeField] private GameObject truck;
    [SerializeField] private Light trucklightL;
    [SerializeField] private Light trucklightR;
    [SerializeField] private GameObject trucklightemisL;
    [SerializeField] private GameObject trucklightemisR;
    [SerializeField] private Animator truckanim;
    [SerializeField] private AudioSource carstart;
    [SerializeField] private AudioSource highwaywalk;


    // Start is called before the first frame update
    void Start()
    {
        // Both the Light components and the emissive objects are switched off, so the headlights
        // look unlit until the coroutine turns all four back on.
        trucklightL.enabled = false;
        trucklightR.enabled = false;
        trucklightemisL.SetActive(false);
        trucklightemisR.SetActive(false);


        StartCoroutine(truckenum());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartTruckScene()
    {
        
    }

    /// <summary>
    /// Cumulative times: engine start at 6 s, lights and animation at 6.9 s, walking sound at 9.9
    /// s, and truck destroyed at 33.9 s.
    /// </summary>
    IEnumerator truckenum()
    {
        yield return new WaitForSeconds(6f);
        carstart.Play();
        yield return new WaitForSeconds(.9f);
        trucklightL.enabled = true;
        trucklightR.enabled = true;
        trucklightemisL.SetActive(true);
        trucklightemisR.SetActive(true);
        truckanim.SetTrigger("Highway");
        yield return new WaitForSeconds(3);
        highwaywalk.Play();
        yield return new WaitForSeconds(24);
        Destroy(truck);


    }

}
