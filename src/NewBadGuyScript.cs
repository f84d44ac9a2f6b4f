/*
 * Runs a second enemy with two states, Wander and Chase. EnemySight raycasts for line of sight.
 * DistanceCalc measures how far the enemy moved over each two-second window. Wander picks a random
 * waypoint whenever that movement is tiny. Chase runs at the player, swings the machete within 3
 * units, and drops back to Wander when sight is lost. Chase tells PlayerInteraction to raise the
 * VHS noise, and Wander undoes this, stops the chase audio and plays a cue the first time the
 * enemy comes to rest afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NewBadGuyScript : MonoBehaviour
{
    [SerializeField]
    GameObject lineofSightOrigin;
    [SerializeField]
    GameObject[] waypoints;
    bool canSeePlayer;
    GameObject player;
    Vector3 lastpos;
    Vector3 currentpos;
    /// <summary>
    /// Enabled only during AttackBox's 0.8 s hit window.
    /// </summary>
    BoxCollider machete;
    PlayerInteraction playerint;
    public float distanceToPlayer;
    NavMeshAgent agent;
    Animator anim;
    AudioSource scream;
    AudioSource scream2;
    AudioSource chaseMusic;
    AudioSource jumpScare;
    public int numberofWaypoints;
    public float distance;

    public string status;

    /// <summary>
    /// Set when chase audio starts and cleared in Wander once the enemy stops, so a chase resumed
    /// before then does not replay music or screams.
    /// </summary>
    bool enterActions;

    Vector3 playerLastKnown;
    Vector3 playerSecondLastKnown;


    void Start()
    {
        playerint = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
        player = GameObject.Find("FPSController");
        agent = GetComponent<NavMeshAgent>();
        scream = GameObject.Find("Scream").GetComponent<AudioSource>();
        scream2 = GameObject.Find("Scream2").GetComponent<AudioSource>();
        chaseMusic = GameObject.Find("Chase Music").GetComponent<AudioSource>();
        jumpScare = GameObject.Find("Start Sound").GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        machete = GameObject.Find("machete").GetComponent<BoxCollider>();

        StartCoroutine(EnemySight());
        StartCoroutine(DistanceCalc());
        StartCoroutine(Wander());
    }

    void Update()
    {
        // Chase compares this value against 3 to decide when to attack.
        distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
    }


    IEnumerator EnemySight()
    {
        //Temp for testing line of sight
        while (true)
        {
            Debug.DrawRay(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, Color.red, 0.2f);
            RaycastHit ray;
            if (Physics.Raycast(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, out ray, 50f))
            {
                if (ray.transform.tag == "Player")
                {
                    print("I can see the player");
                    canSeePlayer = true;
                }
                else
                    canSeePlayer = false;

            }
            else
                canSeePlayer = false;
            yield return new WaitForSeconds(.01f);
        }
    }

    IEnumerator DistanceCalc()
    {
        while (true)
        {
            lastpos = transform.position;
            yield return new WaitForSeconds(2f);
            currentpos = transform.position;
            // There is no extra frame yield here, so each window starts in the frame the previous
            // one ended.
            distance = Vector3.Distance(lastpos, currentpos);
        }
    }

    IEnumerator Wander()
    {
        status = "Wandering";
        agent.speed = 2f;
        while (true)
        {
            // Set on every pass, which is every frame while the agent is moving.
            anim.SetTrigger("Walk");
            if (agent.speed == 0)
            {
                anim.SetTrigger("Idle");
            }
            if (canSeePlayer == false)
            {
                if (distance <= 0.015f)
                {
                    agent.SetDestination(waypoints[Random.Range(0, numberofWaypoints)].transform.position);
                    yield return new WaitForSeconds(0.2f);
                    enterActions = false;
                    // Chase music still playing means this rest follows a chase, so this is where
                    // the chase audio ends and the player's VHS effect is restored.
                    if (chaseMusic.isPlaying)
                    {
                        playerint.StopBeingChased();
                        chaseMusic.Stop();
                        scream.Stop();
                        jumpScare.Play();
                    }
                }
                else
                {
                    yield return null;

                }
            }
            else if (canSeePlayer)
            {
                StopCoroutine(Wander());
                StartCoroutine(Chase());
                break;
            }

        }
    }

    IEnumerator Chase()
    {
        // Called on every entry to Chase, including re-entries before Wander has reset things.
        playerint.BeingChased();
        status = "Chasing";
        agent.speed = 10f;
        if (enterActions == false)
        {
            chaseMusic.Play();
            enterActions = true;
            scream.Play();
            scream2.Play();
        }
        while (true)
        {
            anim.SetTrigger("Run");
            if (canSeePlayer)
            {
                // This check runs every 0.2 s tick while in range; a new AttackBox starts once
                // the last one's hit window has closed.
                if (distanceToPlayer <= 3 && !machete.enabled)
                {
                    AttackPlayer();
                }
                agent.SetDestination(player.transform.position);
                yield return new WaitForSeconds(0.2f);
            }
            else if (canSeePlayer == false)
            {

                // The agent goes to the player's position at the moment sight is lost; Wander
                // picks no waypoint until a distance sample shows it has stopped, so it reaches
                // this point first.
                agent.SetDestination(player.transform.position);
                playerLastKnown = player.transform.position;
                StopCoroutine(Chase());
                StartCoroutine(Wander());
                break;
            }

        }
    }

    public void AttackPlayer()
    {
        anim.SetTrigger("Attack");
        StartCoroutine(AttackBox());
    }

    IEnumerator AttackBox()
    {
        machete.enabled = true;
        yield return new WaitForSeconds(0.8f);
        machete.enabled = false;
        // Returns the animator to running after the swing.
        anim.SetTrigger("Run");
        yield return null;
    }
}
