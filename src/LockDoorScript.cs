using UnityEngine;

public class LockDoorScript : MonoBehaviour
{
    [SerializeField]
    private Rigidbody rb;
    public bool isLocked = true;
    Vector3 startPosition;
    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToggleDoorLock()
    {
        isLocked = !isLocked;
    }

    public void UnlockDoor()
    {
        anim.SetTrigger("Unlock");
        rb.constraints = RigidbodyConstraints.None;
        isLocked = false;
    }
}
