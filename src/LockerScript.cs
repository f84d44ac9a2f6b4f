/*
 * Opens and closes a locker door through a parent Animator, playing a sound on each change. After
 * each change it disables a box collider for one second. Start calls DoorToggle once, so the
 * locker begins open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LockerScript : MonoBehaviour
{
    public bool isOpen;
    private Animator anim;
    AudioSource audio;
    /// <summary>
    /// Collider that nocatch switches off for one second after every toggle.
    /// </summary>
    [SerializeField]
    BoxCollider box;
    // Start is called before the first frame update
    void Start()
    {
        isOpen = false;
        anim = GetComponentInParent<Animator>();
        audio = GetComponentInChildren<AudioSource>();
        DoorToggle();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DoorToggle()
    {
        if (!isOpen)
        {
            anim.SetTrigger("Open");
            isOpen = true;
            audio.Play();
            StartCoroutine(nocatch());
        }
        else if (isOpen)
        {
            anim.SetTrigger("Close");
            isOpen = false;
            audio.Play();
            StartCoroutine(nocatch());
        }
    }

    IEnumerator nocatch()
    {
        box.enabled = false;
        yield return new WaitForSeconds(1);
        box.enabled = true;
    }
}
