/*
 * Each frame, casts a 3-unit ray from the player camera. Left-clicking an Interactive-tagged
 * object named WorldPhone, WorldPartyPhone or WorldNote hides that world object and its light,
 * shows the matching held item and plays its sound. The note also plays a one-time cue and shows a
 * story line that STTimer clears after 6 seconds. Left-clicking while the ray hits nothing puts
 * every held item away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGrabReadScript : MonoBehaviour
{
    Camera cam;
    [SerializeField]
    GameObject phone;

    [SerializeField]
    Light phoneLight, keyLight;

    [SerializeField]
    GameObject note;
    [SerializeField]
    GameObject partyPhone;
    [SerializeField]
    Light partyPhoneLight;
    [SerializeField]
    AudioSource noteCue;
    bool hasNoteCuePlayed;
    bool hasItemOut;
    Text storytext, canvasText;

    // Start is called before the first frame update
    void Start()
    {
        // The first Camera on this object or its children gives the ray's origin and direction.
        cam = GetComponentInChildren<Camera>();
        phone.SetActive(false);
        note.SetActive(false);
        partyPhone.SetActive(false);
        // An object named StoryText must exist when Start runs.
        storytext = GameObject.Find("StoryText").GetComponent<Text>();
        canvasText = GameObject.Find("Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        PlayerRaycast();
    }

    void PlayerRaycast()
    {
        RaycastHit hit;
        // The 3.0 limit means only objects within 3 units of the camera can be picked up.
        if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 3.0f))
        {
            if(hit.transform.tag == "Interactive")
            {
                if(hit.transform.name == "WorldPhone")
                {
                    if(Input.GetMouseButtonDown(0))
                    {
                        hit.transform.GetComponent<MeshRenderer>().enabled = false;
                        // The serialized phoneLight is switched off, not a light on the hit
                        // object; the note instead turns off its own child light.
                        phoneLight.enabled = false;
                        hasItemOut = true;
                        phone.SetActive(true);
                        hit.transform.GetComponentInChildren<AudioSource>().Play();
                    }
                }
                if (hit.transform.name == "WorldPartyPhone")
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        hit.transform.GetComponent<MeshRenderer>().enabled = false;
                        hasItemOut = true;
                        partyPhoneLight.enabled = false;
                        partyPhone.SetActive(true);
                        hit.transform.GetComponentInChildren<AudioSource>().Play();
                    }
                }
                if(hit.transform.name == "WorldNote")
                {
                    if(Input.GetMouseButtonDown(0))
                    {
                        // noteCue plays only on the first note pickup, while the note's own sound
                        // and story text repeat on every click.
                        if (!hasNoteCuePlayed)
                        {
                            hasNoteCuePlayed = true;
                            noteCue.Play();
                        }
                       
                        hit.transform.GetComponent<MeshRenderer>().enabled = false;
                        hit.transform.GetComponentInChildren<Light>().enabled = false;
                        note.SetActive(true);
                        hasItemOut = true;
                        hit.transform.GetComponentInChildren<AudioSource>().Play();
                        storytext.text = "We should look around the parking lot.";
                        // Each click starts its own 6-second timer to clear the story text.
                        StartCoroutine(STTimer());
                    }
                }
            }
        }
        else if(Input.GetMouseButtonDown(0))
        {
            // Only a click with no hit within 3 units puts items away; clicking a non-interactive
            // object in reach leaves them out.
            hasItemOut = false;
            phone.SetActive(false);
            note.SetActive(false);
            partyPhone.SetActive(false);
        }
    }

    IEnumerator STTimer()
    {
        yield return new WaitForSeconds(6f);
        storytext.text = string.Empty;
    }
}
