/*
 * Copies another camera's rotation onto this camera after each frame's movement, so the skybox
 * turns with the view.
 */
using UnityEngine;

public class SkyboxScript : MonoBehaviour {
    [SerializeField] Camera playercam;
    [SerializeField] Camera introCam;
    Camera threecam;
    [SerializeField] GameObject paralax;
    [SerializeField] GameObject player;
    bool isintro;
	// Use this for initialization
	void Start () {
        threecam = this.GetComponent<Camera>();
		if(Application.loadedLevel == 3)
        {
            isintro = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// LateUpdate picks up the source camera's final rotation for the frame.
    /// </summary>
    void LateUpdate()
    {
        // With isintro false it follows introCam, and with it true it follows playercam; level 3
        // starts true and isIntroToggle can change it.
        if(!isintro)
        transform.rotation = introCam.transform.rotation;

        else if(isintro)
        {
            transform.rotation = playercam.transform.rotation;
        }
    }

    public void isIntroToggle(bool Intro)
    {
        isintro = Intro;
    }
}
