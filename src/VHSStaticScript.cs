/*
 * Plays the static sound and turns on line noise in the postVHSPro effect while an object tagged
 * Player is inside this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VHSStaticScript : MonoBehaviour
{
    [SerializeField]
    AudioSource vhsstatic;
    // Use this for initialization
    [SerializeField]
    postVHSPro vhsscript;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            vhsstatic.Play();
            vhsscript.lineNoiseOn = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            // Exit undoes both, so the effect lasts only while the player stays inside.
            vhsstatic.Stop();
            vhsscript.lineNoiseOn = false;
        }
    }
}
