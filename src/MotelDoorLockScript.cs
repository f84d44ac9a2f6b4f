/*
 * Keeps the door's Rigidbody frozen in position and rotation from Start until UnlockDoor clears
 * all constraints and lets physics move it freely.
 */
using UnityEngine;

public class MotelDoorLockScript : MonoBehaviour
{
    Rigidbody rb;
    ItemInteraction item;
    public bool isLocked = true;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Freezes all three position axes and all three rotation axes, the same as FreezeAll.
        rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        item = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UnlockDoor()
    {
        rb.constraints = RigidbodyConstraints.None;
    }
}
