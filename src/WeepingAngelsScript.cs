/*
 * Drives a monster that patrols, stalks and chases the player through a NavMeshAgent, and reacts
 * to whether it is on camera. Each frame, Update measures the distance to the player, casts a
 * sight ray and picks an animation from the agent's speed. Seeing the player within 20 units
 * starts the Chase coroutine. When the monster becomes visible, a stalking monster freezes; when
 * it becomes invisible, it moves again. During a chase, repeated trips off screen can teleport it
 * away and end the chase. Kill follows a different death path when build index 1 is loaded
 * (isMidnight).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class WeepingAngelsScript : MonoBehaviour
{
    [SerializeField]
    NavMeshAgent nav;

    [SerializeField]
    Animator anim;

    [SerializeField]
    GameObject los;

    [SerializeField]
    GameObject player;

    [SerializeField]
    AudioSource footsteps;

    [SerializeField]
    AudioSource chaseMusic;

    [SerializeField]
    AudioSource shotMusic;

    [SerializeField]
    CapsuleCollider capsule;

    [SerializeField]
    AudioSource breathsound;

    [SerializeField]
    AudioSource[] cooldowns;

    [SerializeField]
    GameObject[] badGuyTeleLoc;

    [SerializeField]
    AudioSource distantScream;

    [SerializeField]
    AudioSource levelmusic;

    [SerializeField]
    lookatscript look;

    [SerializeField]
    GameObject blood;

    /// <summary>
    /// Counts trips off screen during a chase; it is reset only when the monster vanishes.
    /// </summary>
    public int talvebexTimer;

    [SerializeField]
    MacheteScript macheteScript;

    [SerializeField]
    GameObject disappearBox;

    /// <summary>
    /// Once true, sight checks, animation and visibility reactions stop, and going off screen
    /// beyond 15 units removes the body.
    /// </summary>
    public bool isDead;

    public float distance;

    public float speed;

    public int disappear;

    public bool canSeePlayer;

    public bool isChasing;

    /// <summary>
    /// Stays true after the first sighting; while it is true, the monster stalks instead of
    /// patrolling.
    /// </summary>
    public bool hasSeenPlayer;

    [SerializeField]
    Renderer rend;

    [SerializeField]
    GameObject[] waypoints;

    bool footstepPlay;
    bool isMidnight;
    /// <summary>
    /// Kept so that the vanish path can stop this chase and clear the handle.
    /// </summary>
    Coroutine chaseRoutine;
    // Use this for initialization
    void Start()
    {
        // Build index 1 selects the isMidnight behaviour used by Kill and by body removal.
        if (Application.loadedLevel == 1)
        {
            isMidnight = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        GetPlayerDist();
        // Read after GetPlayerDist, so AnimationHandler uses this frame's agent velocity.
        speed = nav.velocity.magnitude;
        AnimationHandler();


    }

    public void GetPlayerDist()
    {
        // Updated even when dead, because body removal in OnBecameInvisible needs it.
        distance = Vector3.Distance(player.transform.position, this.transform.position);

        if (isDead == false)
        {

            //Raycast from the monster to see if we can see the player
            Debug.DrawRay(los.transform.position, player.transform.position - this.transform.position, Color.red, 0.2f);
            RaycastHit hit;
            // The ray runs from los toward the player for 250 units; whatever it hits first
            // decides sight, so a player farther away counts as unseen.
            if (Physics.Raycast(los.transform.position, player.transform.position - los.transform.position, out hit, 250))
            {

                if (hit.transform.tag == "Player")
                {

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

            if (canSeePlayer == true)
            {
                hasSeenPlayer = true;
                if (distance < 20f)
                {

                    // Chase sets isChasing before its first yield, so only one chase starts.
                    if (isChasing == false)
                    {

                        chaseRoutine = StartCoroutine(Chase());

                    }


                }
            }
            // Stalking: out of sight after a sighting, the monster closes in beyond 15 units and
            // halts nearer; at exactly 15 neither branch runs.
            if (canSeePlayer == false && hasSeenPlayer == true && isChasing == false)
            {
                if (distance > 15f)
                {

                    nav.Resume();
                    nav.SetDestination(player.transform.position);

                }
                else if (distance < 15f)
                {
                    nav.Stop();
                }
            }

            // A new random waypoint is chosen only once the agent has stopped, so it walks to each
            // one first; waypoints must not be empty.
            if (isChasing == false && canSeePlayer == false && hasSeenPlayer == false && speed <= 0)
            {

                nav.SetDestination(waypoints[Random.Range(0, waypoints.Length)].transform.position);

            }
        }
    }

    void AnimationHandler()
    {

        if (isDead == false)
        {

            // Thresholds: speed 0 is Idle, above 0 up to 5 is Walk, above 5 is Run; for example,
            // chase speed 9.5 gives Run and the 3.0 set after vanishing gives Walk.
            if (speed <= 0)
            {
                anim.SetTrigger("Idle");
            }

            if (speed <= 5 && speed > 0)
            {
                anim.SetTrigger("Walk");
            }

            if (speed > 5)
            {

                anim.SetTrigger("Run");

            }

        }
    }

    void OnBecameInvisible()
    {

        if (isDead == false)
        {

            // Off screen and not chasing, the monster heads for the player if it has seen them
            // before or can see them now.
            if (isChasing == false)
            {

                if (canSeePlayer == false)
                {

                    if (hasSeenPlayer == true)
                    {
                        nav.Resume();
                        nav.SetDestination(player.transform.position);

                    }

                }
                else if (canSeePlayer == true)
                {

                    nav.Resume();
                    nav.SetDestination(player.transform.position);

                }

            }
            else if (isChasing == true)
            {

                // From the fourth trip off screen, each trip rolls 1 to 10, since the int Range
                // excludes 11; only a 6 vanishes, a 1-in-10 chance.
                talvebexTimer = talvebexTimer + 1;

                if (talvebexTimer >= 4)
                {


                    disappear = Random.Range(1, 11);

                    if (disappear == 1)
                    {

                        print("He's still chasin you");

                    }

                    if (disappear == 6)
                    {
                        if (rend.isVisible == false)
                        {
                            print("He vanished");

                            // The agent is disabled while transform.position is set directly, then
                            // re-enabled at the new spot.
                            nav.enabled = false;

                            this.transform.position = badGuyTeleLoc[Random.Range(0, badGuyTeleLoc.Length)].transform.position;
                            this.transform.position = badGuyTeleLoc[Random.Range(0, badGuyTeleLoc.Length)].transform.position;

                            chaseMusic.Stop();
                            cooldowns[Random.Range(0, cooldowns.Length)].Play();


                            nav.enabled = true;
                            talvebexTimer = 0;
                            isChasing = false;
                            if (chaseRoutine != null)
                            {
                                StopCoroutine(chaseRoutine);
                                chaseRoutine = null;
                            }
                            // After this, isChasing is false but hasSeenPlayer stays true, so the
                            // next frame's stalking logic takes over from the new position.
                            nav.speed = 3.0f;

                            distantScream.pitch = Random.Range(0.95f, 1.05f);

                            StartCoroutine(distantScreaming());

                            nav.Stop();




                        }

                        else if (rend.isVisible == true)
                        {

                            print("I wanted to disappear but the developer wouldn't let me..");

                        }
                    }


                }
            }
        }
        else if (isDead == true && distance > 15f)
        {
            // Outside isMidnight, blood and disappearBox are detached so they stay active after
            // this object is disabled, then the scene countdown is set to 20 and EndCountdown is
            // called.
            if (isMidnight == false)
            {
                blood.SetActive(true);
                blood.transform.SetParent(null);
                disappearBox.SetActive(true);
                disappearBox.transform.SetParent(null);
                GameObject.Find("Scene Manager").GetComponent<SceneManagementScript>().countdown = 20;
                GameObject.Find("CountDown").GetComponent<countdownScript>().EndCountdown();

                this.gameObject.SetActive(false);
            }
            print("Body disappearing...");


        }

    }


    /// <summary>
    /// Being seen freezes a stalking monster and silences its footsteps; if it can see the player,
    /// it keeps heading toward them.
    /// </summary>
    void OnBecameVisible()
    {
        if (isDead == false)
        {

            if (isChasing == false)
            {
                if (canSeePlayer == false)
                {

                    if (hasSeenPlayer == true)
                    {
                        nav.Stop();
                        footstepPlay = false;
                        footsteps.Stop();

                    }



                }
                else if (canSeePlayer == true && hasSeenPlayer == true)
                {
                    nav.Resume();

                    nav.SetDestination(player.transform.position);

                }
            }

        }
    }

    /// <summary>
    /// Runs until the vanish path or StopAllCoroutines in Kill ends it. Within 2 units it stops
    /// re-targeting and leaves the last destination.
    /// </summary>
    IEnumerator Chase()
    {
        if (isChasing == false)
        {
            chaseMusic.Play();
            isChasing = true;
            nav.Resume();
        }

        nav.speed = 9.5f;

        // cooldowns needs at least three entries; element 2 is silenced whenever a chase starts.
        cooldowns[2].Stop();

        while (true)
        {
            if (distance > 2f)
            {

                print("Chasing Player");
                nav.SetDestination(player.transform.position);
            }
            yield return null;
        }

    }

    IEnumerator distantScreaming()
    {

        yield return new WaitForSeconds(5);
        // Plays five seconds after a vanish, at the pitch randomized just before.
        distantScream.Play();

    }

    //Kills the monster
    public void Kill()
    {
        // Outside isMidnight, the body stays with its collider and agent off, and removal waits
        // for isDead and OnBecameInvisible; in isMidnight, timeddestroy removes it after three
        // seconds.
        if (isMidnight == false)
        {
            macheteScript.enabled = false;
            StopAllCoroutines();
            // nav.Stop is called while the agent is still enabled, before nav.enabled is set to
            // false below.
            nav.Stop();
            anim.SetTrigger("Die");
            look.enabled = false;
            chaseMusic.Stop();
            shotMusic.Play();
            levelmusic.Stop();
            breathsound.Stop();
            capsule.enabled = false;
            nav.enabled = false;
        }
        else if (isMidnight == true)
        {
            nav.Stop();
            anim.SetTrigger("Die");
            StartCoroutine(timeddestroy());

        }
    }

    //Waits a while then resumes navigation
    IEnumerator WaitAMinute()
    {

        yield return new WaitForSeconds(15);
        nav.Resume();
    }

    //Waits a while then returns to patrol if the player is out of sight
    IEnumerator ReturnToPatrol()
    {
        yield return new WaitForSeconds(15);

        if (canSeePlayer == false)
        {

            // Clearing both flags returns the monster to waypoint patrol once its agent has
            // stopped.
            hasSeenPlayer = false;
            isChasing = false;

        }

    }

    IEnumerator timeddestroy()
    {

        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }


}
