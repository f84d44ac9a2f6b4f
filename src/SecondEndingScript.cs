/*
 * On the first Player entry, activates the end farmer, sets it to follow with its animation and
 * StartFollow, and calls SecondMask on another named object's KillerTextScript.
 */
using UnityEngine;

public class SecondEndingScript : MonoBehaviour
{
    GameObject bg;
    BadGuyEndScript bge;
    bool hashap;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns only active objects, so the end farmer must be active when Start
        // runs for SetActive(true) to have an object to act on.
        bg = GameObject.Find("end farmer");
        bge = GameObject.Find("end farmer").GetComponent<BadGuyEndScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player" && !hashap)
        {
                hashap = true;
                bg.SetActive(true);
                bg.GetComponent<BadGuyEndScript>().followPlayer = true;
                bg.GetComponent<Animator>().SetTrigger("follow");
                bge.StartFollow();
            GameObject.Find("im gay").GetComponent<KillerTextScript>().SecondMask();
        }
    }
}
