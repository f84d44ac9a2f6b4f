/*
 * Holds the player in an intro camera view for 14.9 seconds. It then hands over control by
 * enabling the controller and the interaction scripts, swapping cameras and hiding the intro
 * canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class IntroCamScript : MonoBehaviour
{
    [SerializeField] private PlayerInteraction playerint;
    [SerializeField] private ItemInteraction itemint;
    [SerializeField] private Camera playercam;
    [SerializeField] private Canvas introcanvas;
    [SerializeField] private FirstPersonController fpc;
    [SerializeField] private Camera thiscam;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(timer());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    IEnumerator timer()
    {
        yield return new WaitForSeconds(14.9f);
        fpc.enabled = true;
        playerint.enabled = true;
        itemint.enabled = true;
        thiscam.enabled = false;
        playercam.enabled = true;
        introcanvas.enabled = false;
        // Disabling this component stops Update but not the running coroutine, so the camera-on
        // sound below still plays.
        this.enabled = false;
        GameObject.Find("Camera_On_SFX").GetComponent<AudioSource>().Play();


    }


}
