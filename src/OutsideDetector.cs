/*
 * Sets the player's isOutside flag on ItemInteraction when the object named FPSController enters
 * this trigger, and clears both isOutside and isInside when it leaves. The player is matched by
 * object name, not by tag.
 */
using UnityEngine;

public class OutsideDetector : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "FPSController")
        {
            // Entering also clears isInside, so this trigger never leaves both flags set.
            other.GetComponent<ItemInteraction>().isOutside = true;
            other.GetComponent<ItemInteraction>().isInside = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "FPSController")
        {
            other.GetComponent<ItemInteraction>().isOutside = false;
            other.GetComponent<ItemInteraction>().isInside = false;
        }
    }
}
