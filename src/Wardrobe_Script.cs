/*
 * Toggles a wardrobe door between open and closed, fires the matching Animator trigger, and keeps
 * the current state in isOpen.
 */
using UnityEngine;

public class Wardrobe_Script : MonoBehaviour
{

    public bool isOpen;
    Animator anim;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        // The door starts closed, so the first DoorFunc call fires Open.
        isOpen = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoorFunc()
    {
        if (isOpen == false)
        {
            isOpen = true;
            anim.SetTrigger("Open");

        }

        else if (isOpen == true)
        {
            isOpen = false;
            anim.SetTrigger("Close");
        }
    }

}
