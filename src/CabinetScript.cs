/*
 * Toggles each cabinet door on its own: each call flips that door's flag, fires the matching open
 * or close trigger and plays the squeak.
 */
using UnityEngine;

public class CabinetScript : MonoBehaviour
{
    Animator anim;
    AudioSource squeak;
    /// <summary>
    /// Both flags start false, so the first call on each side opens it. They record what was last
    /// requested, not the animation's actual state.
    /// </summary>
    bool leftopen;
    bool rightopen;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        squeak = GetComponentInChildren<AudioSource>();
            }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CabinetLeft()
    {
        if (leftopen == false)
        {
            anim.SetTrigger("LeftOpen");
            squeak.Play();
            leftopen = true;
        }
        else if (leftopen)
        {
            anim.SetTrigger("LeftClose");
            squeak.Play();
            leftopen = false;
        }
    }

    public void CabinetRight()
    {
        if (rightopen == false)
        {
            anim.SetTrigger("RightOpen");
            squeak.Play();
            rightopen = true;
        }
        else if (rightopen)
        {
            anim.SetTrigger("RightClose");
            squeak.Play();
            rightopen = false;
        }
    }
}
