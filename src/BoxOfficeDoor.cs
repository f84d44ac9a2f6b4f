/*
 * Holds a door fixed until Unlock plays a key animation once. After one second it hides the key
 * and clears every Rigidbody constraint so physics can swing the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxOfficeDoor : MonoBehaviour
{
    public bool isLocked;
    Rigidbody rb;
    [SerializeField] Animator key;
    bool hasHappened;
    [SerializeField] GameObject keyobject;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInChildren<Rigidbody>();
        // All position and rotation axes are frozen, so nothing can move the door while it stays
        // locked.
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Locked()
    {

    }

    public void Unlock()
    {
        if(!hasHappened)
        {
        StartCoroutine(DoorUnlockRoutine());
        // After the first call, later Unlock calls are ignored, including any made during the
        // one-second key animation.
        hasHappened = true;
        }
      
    }

    IEnumerator DoorUnlockRoutine()
    {
        keyobject.SetActive(true);
        key.SetTrigger("Open");
        yield return new WaitForSeconds(1f);
        keyobject.SetActive(false);
        rb.constraints = RigidbodyConstraints.None;
    }
}
