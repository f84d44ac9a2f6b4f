/*
 * Drives an end-sequence character. Update keeps the distance to the player current, and a loop
 * started in Start steers the NavMeshAgent toward the player whenever followPlayer is set.
 * startcreep plays a timed peek-then-hide animation and then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BadGuyEndScript : MonoBehaviour
{
    [SerializeField] Animator bganim;
    [SerializeField] NavMeshAgent navmesh;
    [SerializeField] GameObject player;
    public float distanceToPlayer;
    public bool followPlayer;
    

    void Start()
    {
        followPlayer = false;
        StartCoroutine(FollowPlayer());
    }

    // Update is called once per frame
    void Update()
    {
        distanceToPlayer = Vector3.Distance(this.transform.position, player.transform.position);
    }

    public void startcreep()
    {
        StartCoroutine(StartEvent());
    }

    /// <summary>
    /// Peek holds for 3.5 seconds and hide for 1.5, then the object is switched off, which also
    /// halts its coroutines.
    /// </summary>
    IEnumerator StartEvent()
    {
        yield return new WaitForSeconds(0);
        bganim.SetTrigger("peek");
        yield return new WaitForSeconds(3.5f);
        bganim.SetTrigger("hide");
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Every 0.1 seconds the agent halts within 2 units of the player and otherwise resumes toward
    /// the player's current position, using the distance Update last stored.
    /// </summary>
    IEnumerator FollowPlayer()
    {
        while(true)
        {
        yield return new WaitForSeconds(0.1f);

        if(followPlayer)
        {
            if (distanceToPlayer <= 2f)
            {
                navmesh.Stop(); 
            }
            else if (distanceToPlayer > 2f)
            {
                navmesh.Resume();
                navmesh.SetDestination(player.transform.position);
            }

                
        }
        else
        {
            yield return null;
        }
        }
    }

    public void StartFollow()
    {
        StartCoroutine(FollowPlayer());
    }
}
