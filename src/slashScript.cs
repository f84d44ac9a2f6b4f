/*
 * Swings a melee weapon on left click: the Slash animation plays and the hit collider is enabled
 * for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slashScript : MonoBehaviour {
    [SerializeField] Animator anim;
    [SerializeField] BoxCollider col;
    public bool isSwing;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // isSwing ignores clicks until the current half-second window ends.
        if(Input.GetMouseButtonDown(0) && !isSwing)
        {
            StartCoroutine(Shwing());
        }
	}

    IEnumerator Shwing()
    {
        isSwing = true;
        anim.SetTrigger("Slash");
        col.enabled = true;
        yield return new WaitForSeconds(.5f);
        col.enabled = false;
        isSwing = false;
    }
}
