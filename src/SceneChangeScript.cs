/*
 * Trigger zone that loads build level 3 when the player enters, but only once truckhasdrivenby is
 * true. Before that, it shows a message in ItemInteraction's story text instead.
 */
using UnityEngine;

public class SceneChangeScript : MonoBehaviour {
    public bool truckhasdrivenby;
    ItemInteraction item;

	// Use this for initialization
	void Start () {
        item = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            if(truckhasdrivenby)
                Application.LoadLevel(3);

            else
                item.storyText.text = "I shouldn't leave yet.";
        }
    }
}
