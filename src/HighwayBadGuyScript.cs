/*
 * Moves an enemy through three states: wandering, chasing and searching. Each state is a coroutine
 * that hands control to the next by starting it and breaking out of its own loop. Start also
 * launches loops that keep running in every state. One raycast loop sets canSeePlayer, another
 * samples distance moved every two seconds, and Update sets distanceToPlayer; the state loops only
 * read these fields. Other loops periodically steer the agent toward the player, raise its speed
 * and switch music on sight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class HighwayBadGuyScript : MonoBehaviour
{
    //variables
    [SerializeField] private GameObject lineofSightOrigin;
    /// <summary>
    /// Indexed by Random.Range(0, numberofWaypoints), whose int upper bound is exclusive, so
    /// numberofWaypoints must not exceed the array length; with 4, indices 0 to 3 are picked.
    /// </summary>
    [SerializeField] private GameObject[] waypoints;
    public int searchno;
    public bool canSeePlayer;
    /// <summary>
    /// Counts whole seconds spent searching; it is reset to 0 both when the search times out and
    /// when the player is spotted again.
    /// </summary>
    private int timer;
    private GameObject player;
    [SerializeField] private AudioSource forestwalk;
    private Vector3 lastpos;
    private Vector3 currentpos;
    private BoxCollider machete;
    private PlayerInteraction playerint;
    public float distanceToPlayer;
    /// <summary>
    /// Sight range for the raycast; it widens to 45 on entering the chase and returns to 20 once
    /// sight is lost, so a spotted player stays visible from further away.
    /// </summary>
    private float losdist = 20;
    private NavMeshAgent agent;
    private Animator anim;
    public bool playerLight;
    private AudioSource scream;
    private AudioSource scream2;
    private AudioSource chaseMusic;
    private AudioSource jumpScare;
    public int numberofWaypoints;
    public float distance;
    public string status;
    /// <summary>
    /// Gates the screams so they play once per chase; it is cleared only after a new waypoint is
    /// picked.
    /// </summary>
    private bool enterActions;
    private Vector3 playerLastKnown;
    private Vector3 playerSecondLastKnown;
    private Vector3 playertrack;
    public float distancetoplayerpos;
   
   

    /// <summary>
    /// Each lookup is by scene object name; if a named object is absent, GameObject.Find returns
    /// null and the chained GetComponent call throws.
    /// </summary>
    void Start()
    {
        //variable param allocation
        playerint = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
        player = GameObject.Find("FPSController");
        agent = GetComponent<NavMeshAgent>();
        scream = GameObject.Find("Scream").GetComponent<AudioSource>();
        scream2 = GameObject.Find("Scream2").GetComponent<AudioSource>();
        chaseMusic = GameObject.Find("Chase Music").GetComponent<AudioSource>();
        jumpScare = GameObject.Find("Start Sound").GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        machete = GameObject.Find("machete").GetComponent<BoxCollider>();
        //all necessary coroutines
        StartCoroutine(EnemySight());
        StartCoroutine(DistanceCalc());
        // Wander is the first state; the other started loops run alongside every state.
        StartCoroutine(Wander());
        StartCoroutine(TalvebexGearSolid());
        StartCoroutine(TalvebexRamp());
        StartCoroutine(musiccontrol());
    }

    void Update()
    {
        //more constant variables calc
        distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
    }

    //Enemy AI travel states
    //Travel states: Wander, Chase, LookForPlayer

    //Wander state - Enemy will wander between a number of random waypoints
    IEnumerator EnemySight()
    {
        //detects whether the player can be seen constantly, outputs canSeePlayer
        while (true)
        {
            Debug.DrawRay(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, Color.red, 0.2f);
            RaycastHit ray;
            // The ray stops at the first collider within losdist, so a wall between enemy and
            // player, or a player beyond range, leaves canSeePlayer false.
            if (Physics.Raycast(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, out ray, losdist))
            {
                if (ray.transform.tag == "Player")
                { 
                    print("I can see the player");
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
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator DistanceCalc()
    {
        //calculate distance travelled
        while (true)
        {
            lastpos = transform.position;
            // distance is the straight-line movement over the last two seconds; moving from
            // (0,0,0) to (0,0,8) gives 8.
            yield return new WaitForSeconds(2);
            currentpos = transform.position;
            distance = Vector3.Distance(lastpos, currentpos);

        }
    }
    IEnumerator Wander()
    {
        forestwalk.Play();
        status = "Wandering";
        agent.speed = 4;
        anim.SetTrigger("Walk");
        playerint.StopBeingChased();
        while (true)
        {
            //when agent does not detect the player, the enemy will wander between the given waypoints/destinations
            //when the enemy "sees" the player, the enemy will move into the chase state
            if (canSeePlayer == false)
            {
                // Movement of 0.015 or less in the sampled window is treated as having stopped,
                // which triggers the choice of a fresh waypoint.
                if(distance <= 0.015f)
                {
                    agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
                    yield return new WaitForSeconds(0.2f);
                    // Re-arms the screams for the next chase once the enemy is back to roaming.
                    enterActions = false;
                }
                else
                {
                    yield return null;
                }
            }
            else if (canSeePlayer == true)
            {
                StopCoroutine(Wander());
                StartCoroutine(Chase());
                // Widen sight before the chase begins so the player is not lost at the old 20-unit
                // edge.
                losdist = 45;
                break;

            }
        }
    }

    //Chase state - when the AI enemy detects the player
    //when the agent and player cannot see each other, the agent heads for the player's last known position and starts looking for the player
    IEnumerator Chase()
    {
        forestwalk.Stop();
        playerint.BeingChased();
        status = "Chasing";
        agent.speed = 10;
        if (enterActions == false)
        {
            enterActions = true;
            scream.Play();
            scream2.Play();

        }
        while (true)
        {
            anim.SetTrigger("Run");
                if (canSeePlayer == true)
                {
                    // A disabled machete collider means no strike is in progress, so staying
                    // within 3 units does not restart the 0.8-second window every frame.
                    if (distanceToPlayer <= 3 && machete.enabled == false)
                    {
                        AttackPlayer();
                    }
                    agent.SetDestination(player.transform.position);
                    yield return new WaitForSeconds(0);
                }
                else if (canSeePlayer == false)
                {
                    agent.SetDestination(player.transform.position);
                    // The destination is already the player's position at the moment sight is
                    // lost. LookForPlayer only picks a waypoint after movement stalls, so the
                    // agent reaches this spot first.
                    playerLastKnown = player.transform.position;
                    agent.SetDestination(player.transform.position);
                    losdist = 20;
                    StopCoroutine(Chase());
                    // Started by name so that searchtimer can stop it with
                    // StopCoroutine("LookForPlayer").
                    StartCoroutine("LookForPlayer");
                    break;
                }    
        }
    }

    public void AttackPlayer()
    {
        anim.SetTrigger("Attack");
        StartCoroutine(AttackBox());

    }

    /// <summary>
    /// Enables the machete collider for 0.8 seconds as the hit window, then returns the animator to
    /// running.
    /// </summary>
    IEnumerator AttackBox()
    {
        machete.enabled = true;
        yield return new WaitForSeconds(0.8f);
        machete.enabled = false;
        anim.SetTrigger("Run");
        yield return null;
    }

    IEnumerator TalvebexGearSolid()
    {
        while (true)
        {
            yield return new WaitForSeconds(20);
            // Every 20 seconds, whatever the state, the destination is overwritten with the
            // player's current position.
            agent.SetDestination(player.transform.position);
        }
    }

    IEnumerator TalvebexRamp()
    {
        while (true)
        {
            yield return new WaitForSeconds(300);
            // Adds 1 every 300 seconds, but each state entry sets speed outright (4, 10 or 9.5),
            // so a boost lasts only until the next state change.
            agent.speed = agent.speed + 1;
        }
    }

    //LookForPlayer state - when the agent has lost sight of the player, the agent will
    //search around the given waypoints/destinations, if the agent cannot locate the player in a number of seconds, the agent will move back into the wander
    //state
    IEnumerator LookForPlayer()
    {
        jumpScare.Play();
        status = "Looking for Player";
        forestwalk.Play();
        agent.speed = 9.5f;
        // Started by name so it can be stopped by name when the player is spotted again.
        StartCoroutine("searchtimer");
        while (true)
        {
            //after reaching a destination, pick another random waypoint to search
            if (distance <= 0.015f)
            {
                agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
                yield return new WaitForSeconds(0.2f);
                enterActions = false;
            }
            else
            {
                yield return null;
            }

            // Checked after each yield, so a sighting during the 0.2-second waypoint pause is
            // acted on right after it.
            if (canSeePlayer == true)
            {
                StopCoroutine("searchtimer");
                timer = 0;
                StartCoroutine(Chase());
                break;
            }
        }
    }
    IEnumerator searchtimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            timer = timer + 1;
            // Ticks once per second and switches after the eleventh tick, about 11 seconds without
            // a sighting.
            if (timer > 10)
            {
                StopCoroutine("LookForPlayer");
                StartCoroutine(Wander());
                timer = 0;
                break;
            }
            else if (timer > 10)
            {
                yield return null;
            }
        }
    }
    IEnumerator musiccontrol()
    {
        while (true)
        {
            // Starts chase music on sight and silences the jump-scare sound at the same moment.
            if (canSeePlayer == true)
            {
                if (chaseMusic.isPlaying == true)
                {
                    yield return null;
                }
                else if (chaseMusic.isPlaying == false)
                {
                    chaseMusic.Play();
                    jumpScare.Stop();
                }
            }
            else if (canSeePlayer == false)
            {
                // After sight is lost, the music runs 3 more seconds. If sight is regained by
                // then, the next pass finds it stopped and plays it again.
                yield return new WaitForSeconds(3);
                chaseMusic.Stop();
            }

        }
    }

}
