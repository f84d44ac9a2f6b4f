/*
 * Moves a roach between random waypoints using two independent coroutines. One picks a new
 * waypoint every 5.5 to 7.5 seconds. The other keeps halting and resuming the agent for 0.2 to 1.2
 * seconds at a time, which gives jerky stop-start motion.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class RoachBrain : MonoBehaviour {

    [SerializeField] private GameObject[] Waypoints;
    NavMeshAgent agent;

    // Use this for initialization
    void Start () {
        agent = GetComponent<NavMeshAgent>();
        // Snaps the agent to its current transform position before any destination is set.
        agent.Warp(transform.position);
        StartCoroutine(RoachActivity());
        StartCoroutine(RoachSpaz());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator RoachActivity()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(.5f, 2.5f));
            // Waypoints must not be empty. Integer Random.Range excludes its upper bound, so every
            // index from 0 to Length-1 can be chosen.
            agent.SetDestination(Waypoints[Random.Range(0, Waypoints.Length)].transform.position);
            yield return new WaitForSeconds(5f);
        }
    }

    IEnumerator RoachSpaz()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(.2f, 1.2f));
            agent.Stop();
            yield return new WaitForSeconds(Random.Range(.2f, 1.2f));
            agent.Resume();
        }
    }
}
