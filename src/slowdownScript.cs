/*
 * A trigger zone that halves the player's speed: entering sets run to 5 and walk to 2.5, and
 * leaving sets run to 10 and walk to 5.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class slowdownScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            other.transform.GetComponentInParent<FirstPersonController>().m_RunSpeed = 5;
            other.transform.GetComponentInParent<FirstPersonController>().m_WalkSpeed = 2.5f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            // Exit writes fixed values instead of restoring earlier ones, so any other change to
            // these speeds is lost on leaving.
            other.transform.GetComponentInParent<FirstPersonController>().m_RunSpeed = 10;
            other.transform.GetComponentInParent<FirstPersonController>().m_WalkSpeed = 5;
        }
    }
}
