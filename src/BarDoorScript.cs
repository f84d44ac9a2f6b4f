/*
 * Breaks a barred door once: the first DoorBreak call shows the crowbar and fires the Break
 * trigger, and hashap makes later calls do nothing.
 */
using UnityEngine;

public class BarDoorScript : MonoBehaviour
{
    bool hashap;
    [SerializeField] Animator anim;
    [SerializeField] GameObject crowbar;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DoorBreak()
    {
        if(!hashap)
        {
            crowbar.SetActive(true);
            hashap = true;
            anim.SetTrigger("Break");
        }
       
    }
}
