/*
 * Drives a NavMesh enemy that wanders between random waypoints and speeds up when a ray toward the
 * player hits an Enemy-tagged object. Each frame the agent's velocity becomes speed, which chooses
 * the Idle, Walk or Run trigger. A looping coroutine picks a new waypoint every half second once
 * the agent has nearly stopped. A qualifying hit starts a ten-second burst at speed 10, and the
 * agent then drops back to 2.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class trevorBrains : MonoBehaviour {
    public float speed;

    public bool canseeplayer;
    public bool hasseenplayer;

    [SerializeField] Animator anim;
    [SerializeField] NavMeshAgent navagent;
    [SerializeField] GameObject[] waypoints;

    [SerializeField] GameObject los;
    [SerializeField] GameObject player;

    // Use this for initialization
    void Start () {
        StartCoroutine(SeekObjectives());
	}
	
	// Update is called once per frame
	void Update () {
        speed = navagent.velocity.magnitude;
        TrevorAnimHandler();
	}

    public void TrevorAnimHandler()
    {
        // A speed of exactly 4 matches none of the three ranges, so no trigger is set that frame.
        if(speed <= 1)
        {
            anim.SetTrigger("Idle");
        }

        if(speed > 1 && speed < 4)
        {
            anim.SetTrigger("Walk");
        }

        if(speed > 4)
        {
            anim.SetTrigger("Run");
        }

        Debug.DrawRay(los.transform.position, (player.transform.position - los.transform.position), Color.red, .2f);

        RaycastHit hit;

        // The ray goes from los toward the player and is capped at 15 units.
        if (Physics.Raycast(los.transform.position, (player.transform.position - los.transform.position), out hit, 15))
        {
            if(hit.transform.tag == "Enemy")
            {
                // hasseenplayer stops a second burst from starting while one is running.
                if(hasseenplayer == false)
                StartCoroutine(sawplayer());               
            }
            else
            {
                canseeplayer = false;
            }
        }
        else
        {
            canseeplayer = false;
        }
    }

    IEnumerator SeekObjectives()
    {
        while(1 > 0)
        {
            yield return new WaitForSeconds(.5f);
            // A speed of 0.2 or less counts as arrived or stuck and triggers a new random
            // destination.
            if (speed <= .2f)
            {
                navagent.SetDestination(waypoints[Random.Range(0, waypoints.Length)].transform.position);
            }
        }
    }

    IEnumerator sawplayer()
    {
        hasseenplayer = true;
        int count = 0;
        while(1 > 0)
        {
            if (count < 10)
            {
                // The speed rises to 10 only after the first one-second wait, and ten waits make
                // up the burst.
                yield return new WaitForSeconds(1f);
                count++;
                navagent.speed = 10;
            }

            else if (count >= 10)
            {
                count = 0;
                navagent.speed = 2.2f;
                hasseenplayer = false;
                break;
            }
        }
    }
}
