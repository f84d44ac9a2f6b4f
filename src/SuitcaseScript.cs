/*
 * Plays the Open animation the first time suit is called; later calls do nothing.
 */
using UnityEngine;

public class SuitcaseScript : MonoBehaviour {
    Animator anim;
    bool hashap;
	// Use this for initialization
	void Start () {
        anim = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void suit()
    {
        if (!hashap)
        {
            anim.SetTrigger("Open");
            hashap = true;
        }
    }

}
