/*
 * Keeps a door locked until opendoor marks it unlocked. DoorCheck then either shows a locked
 * message and plays a sound, or clears the Rigidbody constraints so the door can swing. Unlocking
 * alone does not free the door; DoorCheck must be called afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityStandardAssets.Characters.FirstPerson;

public class keycarddoorscript : MonoBehaviour
{
    GameObject door;
    Rigidbody doorb;
    Text storytext;
    ItemInteraction itemscript;
    AudioSource doorlocksfx;

    [SerializeField]
    AudioSource unlock, doorunlock;
    public bool isDoorLocked;

    // Start is called before the first frame update
    void Start()
    {
        isDoorLocked = true;
        door = transform.gameObject;
        doorb = GetComponent<Rigidbody>();
        storytext = GameObject.Find("StoryText").GetComponent<Text>();
        itemscript = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
        doorlocksfx = GetComponentInChildren<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DoorCheck()
    {
        if (isDoorLocked)
        { 
            storytext.text = "It's locked, I need to find a keycard";
            // The message is cleared by ItemInteraction's story text timer, not here.
            itemscript.StartStoryTextTimerFromOtherScript();
            doorlocksfx.Play();
        }
        else if (!isDoorLocked)
        {
            // This is the only place the constraints are cleared.
            doorb.constraints = RigidbodyConstraints.None;
        }
    }

    public void opendoor()
    {
        isDoorLocked = false;
        unlock.Play();
        doorunlock.Play();
    }
}
