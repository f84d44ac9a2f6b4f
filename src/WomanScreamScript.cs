/*
 * Plays the woman's scream on this object's own AudioSource when MacheteScript reports a hit.
 */
using UnityEngine;

public class WomanScreamScript : MonoBehaviour
{
    public void WomanScream()
    {
        GetComponent<AudioSource>().Play();
    }
}
