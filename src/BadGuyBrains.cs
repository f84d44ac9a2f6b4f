/*
 * Runs the killer as a chain of coroutines that hand off to one another: roam between waypoints,
 * chase while the player is in sight, head for the player's position, then roam faster. EnemySight
 * refreshes canSeePlayer about once per frame. DistanceTimer measures how far the body moved over
 * two seconds, and both roam loops treat a near-zero distance as "arrived" and pick a new
 * waypoint. Each state starts the next before it breaks. Losing sight also starts AlertTimer,
 * which 15 seconds later ends AlertedRoam and starts RoamBehavior.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class BadGuyBrains : MonoBehaviour {

    NavMeshAgent agent;
    GameObject player;
    Rigidbody rb;

    AudioSource scream;
    AudioSource chaseMusic;
    AudioSource jumpScare;
    AudioSource strings;

    /// <summary>
    /// Positions sampled two seconds apart by DistanceTimer. Update recomputes the same distance
    /// from them every frame.
    /// </summary>
    Vector3 lastpos;
    Vector3 currentpos;

    /// <summary>
    /// Seconds counted by AlertTimer. Once it passes 14, roaming restarts and the count returns to
    /// 0.
    /// </summary>
    public int lastSeen = 0;
    public float distance;
    bool isEnemyScreaming = false;
    bool isMusicPlaying = false;
    public bool canSeePlayer = false;

    /// <summary>
    /// Upper bound for the random waypoint index. It must be at least 1 and no more than
    /// waypoints.Length, because Range excludes it.
    /// </summary>
    public int numberofWaypoints;
    /// <summary>
    /// Holds the Time.time of the last sighting, not an elapsed duration.
    /// </summary>
    public float timeSinceSeenPlayer;

    public string currentBehavior = "none";

    [SerializeField] private GameObject lineofSightOrigin;
    [SerializeField] private GameObject[] waypoints;
    // Use this for initialization
    void Start () {
        jumpScare = GameObject.Find("Start Sound").GetComponent<AudioSource>(); // Bad
        scream = GameObject.Find("Scream").GetComponent<AudioSource>(); // This is also bad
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
            distance = Vector3.Distance(lastpos, currentpos);
    }

    IEnumerator EnemySight()
    {
        while(true)
        {
            Debug.DrawRay(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, Color.red, .2f);
            RaycastHit ray;

            // The ray reaches at most 50 units. When it hits nothing, the player is out of sight.
            if(Physics.Raycast(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, out ray, 50f))
            {
                // Only the first collider hit counts, so any object between the eyes and the
                // player blocks sight.
                if(ray.transform.tag == "Player")
                {
                    print("I can see the player");
                    timeSinceSeenPlayer = Time.time;
                    canSeePlayer = true;
                }

                else
                {
                    
                    canSeePlayer = false;
                }
            }
            else
            {
                canSeePlayer = false;
            }
            // A 0.01 s wait is shorter than a typical frame, so the check runs about once per
            // frame.
            yield return new WaitForSeconds(.01f);
        }
    }
    
    IEnumerator RoamBehavior()
    {
        currentBehavior = "Wandering";
        while (true)
        {
            if(!canSeePlayer)
            {
                // Moving 0.015 units or less in the two-second window counts as arrived or stuck.
                // On the very first pass distance is still 0, so a waypoint is chosen at once.
                if (distance <= 0.015f)
                {
                    agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
                    yield return new WaitForSeconds(1);
                }

                else
                {
                    print("Currently walking to destination");
                    yield return null;
                }
            }


            else if (canSeePlayer)
            {
                // Roaming ends here; PlayerChase takes over.
                StartCoroutine(PlayerChase());
                break;
            }
        }
    }

    IEnumerator DistanceTimer()
    {
        print("Distance timer has started");
        while(true)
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
        while(true)
        {
            // Increments 15 times, once per second, before the else branch restarts roaming.
            if (lastSeen <= 14)
            {
                lastSeen++;
                yield return new WaitForSeconds(1);
                yield return null;
            }

            else if(lastSeen > 14)
            {
                StopCoroutine("AlertedRoam");
                StartCoroutine(RoamBehavior());
                lastSeen = 0;
                break;
            }
        }
    }

    IEnumerator AlertedRoam()
    {
        currentBehavior = "Alerted Roam";
        // RoamBehavior never sets speed, so 5.5 stays in effect after a later return to normal
        // roaming.
        agent.speed = 5.5f;
        while(true)
        {
            if(!canSeePlayer)
            {
                if (distance <= 0.015f)
                {
                    agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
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
        // These flags stop the music and scream from restarting when a search leads straight back
        // into a chase. SearchForPlayer clears them.
        if (!isMusicPlaying)
        {
            isMusicPlaying = true;
            chaseMusic.Play();
        }

        if (!isEnemyScreaming)
        {
            isEnemyScreaming = true;
            scream.Play();
        }

        while(true)
        {
            agent.speed = 8f;
            if(canSeePlayer)
            {
                // Re-targets the player once a second while sight holds.
                agent.SetDestination(player.transform.position);
                yield return new WaitForSeconds(1f);
            }

            else if(!canSeePlayer)
            {
                // Losing sight hands over to SearchForPlayer and starts the 15-second AlertTimer.
                StartCoroutine(SearchForPlayer());
                StopCoroutine("AlertTimer");
                StartCoroutine("AlertTimer");
                break;
            }
        }
    }

    IEnumerator SearchForPlayer()
    {
        
        currentBehavior = "Searching for fresh meat";
        while(true)
        {
            if (!canSeePlayer)
            {
                // Targets the player's position now and again after 3 seconds, even though the
                // player is out of sight. Then the chase audio stops and the jump-scare sound
                // plays.
                agent.SetDestination(player.transform.position);

                yield return new WaitForSeconds(3);
                agent.SetDestination(player.transform.position);
                chaseMusic.Stop();
                jumpScare.Play();
                isEnemyScreaming = false;
                scream.Stop();
                isMusicPlaying = false;
                strings.Stop();


                // Always moves on to AlertedRoam after the wait. If the player reappeared during
                // those 3 seconds, AlertedRoam starts a chase on its first check.
                StartCoroutine("AlertedRoam");
                break;
            }


            else if (canSeePlayer)
            {
                // Reached only when sight returned before this coroutine's first check.
                StartCoroutine(PlayerChase());
                break;
            }
        }
    }

    /// <summary>
    /// Sends the agent toward the player's current position and screams without changing the
    /// running state coroutine. That coroutine's next SetDestination replaces this target.
    /// </summary>
    public void Alert()
    {
        agent.SetDestination(player.transform.position);
        scream.Play();
    }
}
