/*
 * Controls a hinged door. The player toggles it with OpenDoor, and enemies open it by entering
 * this trigger and slam it by leaving. A lock blocks the player until UnlockDoor is called. Two
 * peek methods swap the player camera for a peek object while the door is closed. Open is the
 * shared open/closed flag that all of these read and write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class DoorOperationScript : MonoBehaviour
{
    private Animator anim;
    private AudioSource sound;
    public bool Open;
    public bool isLocked;
    [SerializeField] private AudioSource doorLockSound;
    [SerializeField] private AudioSource slam;
    [SerializeField] private GameObject outsidePeek;
    [SerializeField] private GameObject insidePeek;
    [SerializeField] private Camera playercam;
    [SerializeField] private FirstPersonController fpcontrol;
    [SerializeField] private BoxCollider bx;
    public bool isPeek;
    

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        Open = false;
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        
    }

    /// <summary>
    /// Each player toggle flips Open, plays the door sound at a random pitch between 0.9 and 1.2,
    /// and starts DoorStick. A locked door only plays the lock sound.
    /// </summary>
    public void OpenDoor()
    {
        if(!isLocked)
        {
            if (!Open)
            {
                anim.SetTrigger("Open");
                Open = true;
                sound.pitch = Random.Range(.9f, 1.2f);
                sound.Play();
                StartCoroutine(DoorStick());
            }
            else if (Open)
            {
                anim.SetTrigger("Close");
                Open = false;
                sound.pitch = Random.Range(.9f, 1.2f);
                sound.Play();
                StartCoroutine(DoorStick());
            }
        }
        else if(isLocked)
        {
            doorLockSound.Play();
        }

    }

    public void UnlockDoor()
    {
        isLocked = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // An enemy opens the door silently and without DoorStick. The slam on exit uses a wider
        // pitch range, from 0.8 to 1.2.
        if(other.transform.tag == "Enemy" && !Open)
        {
            anim.SetTrigger("Open");
            Open = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Enemy" && Open)
        {
            anim.SetTrigger("Close");
            Open = false;
            slam.pitch = Random.Range(.8f, 1.2f);
            slam.Play();
        }
    }

    /// <summary>
    /// Turns off the assigned box collider for one second after a player toggle, then turns it back
    /// on.
    /// </summary>
    IEnumerator DoorStick()
    {
        bx.enabled = false;
        yield return new WaitForSeconds(1);
        bx.enabled = true;
    }

    /// <summary>
    /// Allowed only while the door is closed and no peek is active. It turns off the player camera
    /// and controller until StopPeek is called. OutsidePeek activates insidePeek, and InsidePeek
    /// activates outsidePeek.
    /// </summary>
    public void OutsidePeek()
    {
        if(!Open && !isPeek)
        {
            print("Peeking from the outside");
            isPeek = true;
            insidePeek.SetActive(true);
            playercam.enabled = false;
            fpcontrol.enabled = false;
        }

        
    }

    public void InsidePeek()
    {
        if (!Open && !isPeek)
        {
            print("Peeking from the inside");
            isPeek = true;
            outsidePeek.SetActive(true);
            playercam.enabled = false;
            fpcontrol.enabled = false;
        }
    }

    public void StopPeek()
    {
        if(isPeek)
        {
            playercam.enabled = true;
            fpcontrol.enabled = true;
            outsidePeek.SetActive(false);
            insidePeek.SetActive(false);
            isPeek = false;
        }
        

        
    }



}
