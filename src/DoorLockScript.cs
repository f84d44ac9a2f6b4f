/*
 * Keeps a door locked by disabling its DragRigidbody in Start. UnlockDoor re-enables dragging,
 * clears isLocked, lets physics move the Rigidbody and plays the sound on "ClockChime".
 * PlayLockSound plays the locked sound.
 */
using UnityEngine;

public class DoorLockScript : MonoBehaviour {

    [SerializeField] AudioSource locksfx;
    private UnityStandardAssets.Utility.DragRigidbody dragrb;
    public bool isLocked = true;

	// Use this for initialization
	void Start () {
        dragrb = GetComponent<UnityStandardAssets.Utility.DragRigidbody>();
        dragrb.enabled = false;
	}

    void Update()
    {
    }

    public void UnlockDoor()
    {
        dragrb.enabled = true;
        isLocked = false;
        GetComponent<Rigidbody>().isKinematic = false;
        GameObject.Find("ClockChime").GetComponent<AudioSource>().Play();
    }

    public void PlayLockSound()
    {
        locksfx.Play();
    }
}
