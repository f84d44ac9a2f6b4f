/*
 * At start, a roll of 1, 2 or 3 turns on the matching channel object and switches tvlight off.
 * Rolls of 4 to 8 leave every channel off and the light on.
 */
using UnityEngine;

public class Tv_ambience_script : MonoBehaviour {

    [SerializeField] GameObject ChannelOne;
    [SerializeField] GameObject ChannelTwo;
    [SerializeField] GameObject ChannelThree;
    [SerializeField] Light tvlight;

    public int rand;
	// Use this for initialization
	void Start ()
    {
        // Integer Random.Range excludes 9, so each channel has a 1 in 8 chance.
        rand = Random.Range(1, 9);
        if(rand == 1)
        {
            ChannelOne.SetActive(true);
        }

        if(rand == 2)
        {
            ChannelTwo.SetActive(true);
        }

        if(rand == 3)
        {
            ChannelThree.SetActive(true);
        }

        if(rand >= 1 && rand <= 3)
        {
            tvlight.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
