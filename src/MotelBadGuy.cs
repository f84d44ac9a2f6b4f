/*
 * Drives one enemy through a set of coroutine states. EnemySight raycasts toward the player object
 * and sets canSeePlayer. DistanceTimer samples the enemy's position two seconds apart and stores
 * the gap in distance. The behaviour coroutines poll those two values: RoamBehavior and
 * AlertedRoam hand off to PlayerChase once the player is seen, PlayerChase hands off to
 * SearchForPlayer and AlertTimer once the player is lost, SearchForPlayer hands back to
 * AlertedRoam, and AlertTimer ends AlertedRoam and hands back to RoamBehavior. Each hand-off
 * starts the next coroutine and then breaks out of the current loop. Start must run first, because every loop reads the
 * agent, player and audio sources it looks up by name there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MotelBadGuy : MonoBehaviour
{
    private NavMeshAgent agent;
    private GameObject player;
    private Rigidbody rb;
    private AudioSource scream;
    private AudioSource chaseMusic;
    private AudioSource jumpScare;
    private AudioSource strings;
    private Animator anim;

    /// <summary>
    /// lastpos and currentpos are the two samples DistanceTimer takes two seconds apart, and
    /// distance is the straight-line gap between them, used as a "has the agent stopped" test.
    /// </summary>
    Vector3 lastpos;
    Vector3 currentpos;
    /// <summary>
    /// AlertTimer counts seconds here, climbing from its current value to 15 and then resetting it
    /// to 0.
    /// </summary>
    public int lastSeen;
    public float distance;

    private bool isEnemyScreaming;
    private bool isMusicPlaying;

    [SerializeField]
    GameObject lineofSightOrigin;
    public bool canSeePlayer;


    [SerializeField]
    private GameObject[] waypoints;
    public int numberofWaypoints;

	/// <summary>
	/// Holds the Time.time of the latest ray hit on the player; it is seeded in Start.
	/// </summary>
	public float timeSinceSeenPlayer;

    public string currentBehavior = "none";

    void Start()
    {
        anim = GetComponent<Animator>();
        jumpScare = GameObject.Find("Start Sound").GetComponent<AudioSource>();
        scream = GameObject.Find("Scream").GetComponent<AudioSource>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.Find("FPSController");
        rb = GetComponent<Rigidbody>();
        StartCoroutine(EnemySight());
		timeSinceSeenPlayer = Time.time;
        chaseMusic = GameObject.Find("Chase Music").GetComponent<AudioSource>();
        strings = GameObject.Find("StringAudio").GetComponent<AudioSource>();
        StartCoroutine(RoamBehavior());
        StartCoroutine(DistanceTimer());
    }

    void Update()
    {
        // During DistanceTimer's wait, lastpos has just been replaced while currentpos still holds
        // the sample taken one frame earlier, so this value reflects only about one frame of
        // movement until the next sample lands.
        distance = Vector3.Distance(lastpos, currentpos);
    }

    IEnumerator EnemySight()
    {
        //Temp for testing line of sight
        while (true)
        {
            Debug.DrawRay(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, Color.red, 0.2f);
            RaycastHit ray;
            // The ray reaches at most 50 units; if it hits nothing, the player is out of sight.
            if (Physics.Raycast(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, out ray, 50f))
            {
                // Only a collider tagged Player counts, so any wall or prop in between becomes the
                // first hit and clears sight.
                if (ray.transform.tag == "Player")
                {
                    print("I can see the player");
                    timeSinceSeenPlayer = Time.time;
                    canSeePlayer = true;
                }
                else
                    canSeePlayer = false;

            }
            else
                canSeePlayer = false;
            // WaitForSeconds resumes on a frame, so the check runs at most once per frame.
            yield return new WaitForSeconds(.01f);
        }
    }

    IEnumerator RoamBehavior()
    {
        currentBehavior = "Wandering";
        while (true)
        {


            if (canSeePlayer == false)
            {


                // A move of 0.015 units or less over the last two-second sample counts as standing
                // still; here it only waits a second and rechecks, without choosing a waypoint.
                if (distance <= 0.015f)
                {
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    print("Currently walking to destination");
                    // While moving, sight is rechecked every frame.
                    yield return null;
                }
            }
            else if (canSeePlayer)
            {

                StartCoroutine(PlayerChase());
                break;
            }

        }
    }


    IEnumerator DistanceTimer()
    {
        print("Distance timer has started");
        while (true)
        {
            lastpos = transform.position;
            yield return new WaitForSeconds(2f);
            currentpos = transform.position;
            distance = Vector3.Distance(lastpos, currentpos);
            yield return null;
        }

    }


	IEnumerator AlertTimer()
	{
		while (true)
		{ 

			// Starting from 0, the counter runs 0 to 15 over fifteen one-second waits; on the next
			// pass 15 > 14 switches back to RoamBehavior.
			if (lastSeen <= 14)
			{
				lastSeen = lastSeen + 1;
				yield return new WaitForSeconds(1);
				yield return null;
			}
			else if (lastSeen > 14)
			{
				StopCoroutine ("AlertedRoam");
				StartCoroutine (RoamBehavior ());
				lastSeen = 0;
				break;
			}

		}
	}


	IEnumerator AlertedRoam()
    {
        currentBehavior = "Alerted Roam";
        // This speed stays set after the coroutine ends, until PlayerChase sets 18.
        agent.speed = 5.5f;
        while (true)
        {
            if (canSeePlayer == false)
            {


                if (distance <= 0.015f)
                {
                    // Integer Random.Range excludes its maximum, so the index runs from 0 to
                    // numberofWaypoints - 1, and numberofWaypoints must not exceed
                    // waypoints.Length.
                    agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
                    // distance refreshes only every two seconds, so the destination may be
                    // re-rolled once or twice before a sample shows the agent moving.
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    print("Currently walking to destination in a hurry");
                    yield return null;
                }
            }


            else if (canSeePlayer)
            {
                StopCoroutine("AlertTimer");
                lastSeen = 0;
                StartCoroutine(PlayerChase());
                break;
            }

        }
    }


    IEnumerator PlayerChase()
    {
        currentBehavior = "Chasing a new meal";
        // These flags stop music and scream from restarting when PlayerChase is started again;
        // SearchForPlayer clears them.
        if (isMusicPlaying == false)
        {
            isMusicPlaying = true;
            chaseMusic.Play();
        }
        if (isEnemyScreaming == false)
        {
            isEnemyScreaming = true;
            scream.Play();
        }

        while (true)
        {
            if (canSeePlayer == false)
            {
                StartCoroutine(SearchForPlayer());
                StartCoroutine("AlertTimer");
                break;
            }
            // While the player is in sight, the Attack trigger, speed and destination are
            // reapplied every 0.1 s with no distance check, so the agent keeps tracking the
            // player's current position.
            anim.SetTrigger("Attack");
            agent.speed = 18;
            agent.SetDestination(player.transform.position);
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator motelbehavior()
    {
        while (true)
        {
            // Polls sight every 0.1 s without moving the agent.
            if (canSeePlayer == false)
            {
                print("Cant see the player");
                yield return new WaitForSeconds(0.1f);
            }
            else if (canSeePlayer)
            {

                StartCoroutine(PlayerChase());
                break;
            }

        }

    }

    IEnumerator SearchForPlayer()
    {
        currentBehavior = "Searching for fresh meat";
        while (true)
        {
            if (canSeePlayer == false)
            {
                // Heads to the player's current position, waits three seconds and retargets once,
                // then ends the chase audio, clears both flags so the next chase replays them, and
                // switches to AlertedRoam.
                agent.SetDestination(player.transform.position);
                yield return new WaitForSeconds(3);
                agent.SetDestination(player.transform.position);

                chaseMusic.Stop();
                jumpScare.Play();
                isEnemyScreaming = false;
                scream.Stop();
                isMusicPlaying = false;
                strings.Stop();
                StartCoroutine("AlertedRoam");
                break;

            }

            else if (canSeePlayer)
            {
                StartCoroutine(PlayerChase());
                break;
            }
        }
    }

    public void Alert()
    {
        // Sends the agent to the player and screams, without changing currentBehavior or the
        // running coroutines.
        agent.SetDestination(player.transform.position);
        scream.Play();
    }
}
