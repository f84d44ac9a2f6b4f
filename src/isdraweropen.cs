using UnityEngine;

public class isdraweropen : MonoBehaviour
{
    public bool isOpen = false;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToggleDrawer()
    {
        if (isOpen == true)
        {
            anim.SetTrigger("Close");
            isOpen = false;
        }
        else if (isOpen == false)
        {
            anim.SetTrigger("Open");
            isOpen = true;
        }
    }
}
