/*
 * Toggles a radio between muted and playing. Switching it on also sends the NavMeshAgent on
 * "Farmer" toward the FPSController at speed 10. Switching it off only mutes the music and leaves
 * the agent moving.
 */
using UnityEngine;
using UnityEngine.AI;

public class radioscript : MonoBehaviour {

    public bool isOn;
    private AudioSource music;
    private NavMeshAgent farmerAgent;
    private Transform player;

	// Use this for initialization
	void Start () {
        
        isOn = false;
        music = GetComponentInChildren<AudioSource>();
        farmerAgent = GameObject.Find("Farmer").GetComponent<NavMeshAgent>();
        player = GameObject.Find("FPSController").GetComponent<Transform>();
	}

    void Update()
    {

    }

    void Awake()
    {
        
        farmerAgent = GameObject.Find("Farmer").GetComponent<NavMeshAgent>();
    }

    public void ToggleRadio()
    {
        if(isOn)
        {
            isOn = !isOn;
            music.volume = 0f;
        } else if(!isOn)
        {
            isOn = !isOn;
            music.volume = .25f;
            // The destination is a snapshot of the player's position at switch-on, so the agent
            // does not follow later movement unless the radio is toggled on again.
            farmerAgent.SetDestination(player.position);
            farmerAgent.speed = 10;
        }
    }
}
