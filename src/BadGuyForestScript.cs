/*
 * Runs the forest killer as concurrent coroutines. EnemySight casts a ray to set canSeePlayer.
 * Wander walks at speed 3 until the player is seen, or comes within 3 units with the light on.
 * Chase runs at speed 8 toward the player, and ChaseTimer decides when to give up and go back to
 * wandering. The loops coordinate only through shared fields: canSeePlayer, isChaseRunning,
 * hasLostPlayer and chaseTime, plus distanceToPlayer, which Update refreshes every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BadGuyForestScript : MonoBehaviour
{
    [SerializeField] GameObject player;
    [SerializeField] GameObject lineofSightOrigin;
    [SerializeField] AudioSource forestwalk;
    [SerializeField] AudioSource scream;
    [SerializeField] AudioSource scream2;
    [SerializeField] AudioSource chasemusic;
    [SerializeField] AudioSource playerbreath;
    [SerializeField] AudioSource jumpscare;
    [SerializeField] PlayerInteraction playerint;
    [SerializeField] GameObject[] waypoints;
    [SerializeField] AudioSource walk;
    [SerializeField] AudioSource fastwalk;


    RootMotion.Dynamics.PuppetMaster puppet;

    public string state = "None";
    public bool canSeePlayer;
    public int chaseTime;

    public float distanceToPlayer;
    public float distanceMoved;

    NavMeshAgent agent;
    Animator anim;
    float losdist;
    bool isChaseRunning;
    bool hasLostPlayer;
    PlayerInteraction pi;


    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // Sight reaches 15 units, and the player counts as seen only if the first collider the ray
        // hits in that range is tagged Player, so scenery blocks it.
        losdist = 15f;
        chaseTime = 0;
        hasLostPlayer = true;
        StartCoroutine(EnemySight());
        StartCoroutine(DistanceMovedCalc());
        StartCoroutine("Wander");
        StartCoroutine(TalvebexWalk());
        StartCoroutine(BlakesCrack());
        pi = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
    }

    // Update is called once per frame
    void Update()
    {
        distanceToPlayer = Vector3.Distance(this.transform.position, player.transform.position);
    }



    IEnumerator EnemySight()
    {
        while (true)
        {
            Debug.DrawRay(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, Color.red, 0.2f);
            RaycastHit ray;
            // A ray that hits nothing in range, or a hit on some other collider, clears
            // canSeePlayer.
            if (Physics.Raycast(lineofSightOrigin.transform.position, player.transform.position - lineofSightOrigin.transform.position, out ray, losdist))
            {
                if (ray.transform.tag == "Player")
                {
                    print("I can see the player");

                    canSeePlayer = true;
                    // Only a sighting with no chase timer running starts a chase; once ChaseTimer
                    // sets isChaseRunning, later sightings just keep canSeePlayer true.
                    if (isChaseRunning == false)
                    {
                        StopCoroutine("Wander");
                        StartCoroutine(Chase());
                        StartCoroutine(ChaseTimer());
                        hasLostPlayer = false;
                    }
                    else
                    {
                        yield return null;
                    }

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

    IEnumerator Wander()
    {
        walk.Play();
        fastwalk.Stop();
        state = "Wander";
        agent.speed = 3f;
        StopCoroutine("Chase");
        anim.SetTrigger("Walk");
        agent.Resume();
        while(true)
        {
        anim.SetTrigger("Walk");
        if (canSeePlayer == true)
            {
               break; 
            }
        yield return new WaitForSeconds(1f);   

        if (distanceMoved <= 0.15f)
        {
            agent.SetDestination(waypoints[Random.Range(0, waypoints.Length)].transform.position);
        }
        // Without line of sight, the killer still notices a player within 3 units whose light is
        // on.
        if(distanceToPlayer <= 3f && pi.islighton == true)
        {
            StartCoroutine(Chase());
            StartCoroutine(ChaseTimer());
            hasLostPlayer = false;
            break;
        }
        }

    }

    IEnumerator Chase()
    {
        walk.Stop();
        fastwalk.Play();
        jumpscare.Stop();
        agent.speed = 8f;
        anim.SetTrigger("Run");
        chasemusic.Play();
        scream2.Play();
        state = "Chasing";
        playerbreath.Stop();
        while(true)
        {
        agent.SetDestination(player.transform.position);
        print("I see you!");
        yield return new WaitForSeconds(0.1f);
        // Within 1.5 units it halts for a 0.4-second attack and then resumes. The loop exits only
        // after ChaseTimer sets hasLostPlayer.
        if (distanceToPlayer <= 1.5f)
        {
            agent.Stop();
            anim.SetTrigger("Attack");
            yield return new WaitForSeconds(0.4f);
            agent.Resume();

            yield return null;
        }
        else
        {
            anim.SetTrigger("Run");
            yield return null;
        }
        if (hasLostPlayer == true)
        {
            break;
            
        }
        }
        }
    

    /// <summary>
    /// Counts one tick per second until chaseTime reaches 2, then checks sight. If the player is
    /// visible, the timer resets and starts again. If not, the agent stops for one second, the
    /// music swaps and wandering resumes. Example: seen at t=0 and lost at t=1, the check at t=2
    /// finds canSeePlayer false and the chase ends at t=3.
    /// </summary>
    IEnumerator ChaseTimer()
    {
        isChaseRunning = true;
        jumpscare.Stop();
        while(true)
        {
         if(chaseTime < 2)

         {   chaseTime = chaseTime + 1;
             yield return new WaitForSeconds(1);
         }

         else if (chaseTime >= 2)
         {
            if ( canSeePlayer == true)
            {
                chaseTime = 0;
                StartCoroutine(ChaseTimer());
                break;
            }

            if (!canSeePlayer)
            {
                agent.Stop();
                yield return new WaitForSeconds(1f);
                isChaseRunning = false;
                chasemusic.Stop();
                jumpscare.Play();
                chaseTime = 0;
                playerbreath.Play();
                StopCoroutine(Chase());
                StartCoroutine("Wander");
                hasLostPlayer = true;
                break;
            }
        }


    }
    }

    /// <summary>
    /// distanceMoved holds how far the killer travelled during the last one-second sample.
    /// </summary>
    IEnumerator DistanceMovedCalc()
    {
        while(true)
        {
         Vector3 lastpos = transform.position;
         yield return new WaitForSeconds(1f);
         Vector3 currentpos = transform.position;
         distanceMoved = Vector3.Distance(lastpos, currentpos);
        }
    }
    
    IEnumerator TalvebexWalk()
    {
        while(true)
        {
        
        yield return new WaitForSeconds(120f);
        }
    }

    /// <summary>
    /// While the player is seen, the killer waits 10 seconds, sprints at speed 13 for 3 seconds,
    /// then drops back to 8, each only while still chasing; otherwise this loop rechecks about
    /// every 0.6 seconds. ActiveKiller stops this loop and does not restart it.
    /// </summary>
    IEnumerator BlakesCrack()
    {
        while(true)
        {
         if(canSeePlayer)
        {
            yield return new WaitForSeconds(10f);
            if (state == "Chasing") agent.speed = 13f;
            yield return new WaitForSeconds(3f);
            if (state == "Chasing") agent.speed = 8f;
        }
        else
        {
            yield return new WaitForSeconds(0.6f);
            yield return null;
        }
       }

    }


    /// <summary>
    /// Deactivates the killer half a second after it starts, which also halts every coroutine on
    /// it.
    /// </summary>
    IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears every running loop before restarting sight, movement sampling and wandering, so no
    /// loop runs twice. It also resets hasLostPlayer and isChaseRunning for a fresh chase.
    /// </summary>
    public void ActiveKiller()
    {
        this.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(EnemySight());
        StartCoroutine(DistanceMovedCalc());
        StartCoroutine("Wander");
        StartCoroutine(TalvebexWalk());
        hasLostPlayer = true;
        isChaseRunning = false;
        
    }

}
