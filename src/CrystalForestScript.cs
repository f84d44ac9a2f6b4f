/*
 * Drives a companion character every frame. Update measures its distance to the player,
 * CrystalBrain picks idle, walk or run from that distance and hasBeenTalkedTo, and LineofSight
 * turns the head toward the player camera when it is in view.
 */
using UnityEngine;
using UnityEngine.AI;

public class CrystalForestScript : MonoBehaviour
{
    public float distance;
    private GameObject player;
    private Animator anim;
    private NavMeshAgent agent;
    private GameObject los;
    [SerializeField] private GameObject head;
    [SerializeField] private Camera cam;

    public bool hasBeenTalkedTo;



    // Start is called before the first frame update
    void Start()
    {
        hasBeenTalkedTo = false;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        player = GameObject.Find("FPSController");
        los = GameObject.Find("CrystalLOS");

    }

    // Update is called once per frame
    void Update()
    {

        distance = Vector3.Distance(transform.position, player.transform.position);
        CrystalBrain();
        
        LineofSight();





    }

    private void LineofSight()
    {

        Debug.DrawRay(los.transform.position, cam.transform.position - los.transform.position, Color.red, .1f);
        RaycastHit hit;
        // The ray reaches 500 units. The head turns only if the ray's first hit is tagged Player,
        // so a wall in between leaves the head unchanged.
        if(Physics.Raycast(los.transform.position, cam.transform.position - los.transform.position, out hit, 500))
        {
            if(hit.transform.tag == "Player")
            {
                head.transform.LookAt(cam.transform.position);
            }
        }







    }

    /// <summary>
    /// Until hasBeenTalkedTo is set, the character stays idle. After that it stops within 4.5
    /// units, walks toward the player at speed 5 between 4.5 and 10 units (at 7 units, for
    /// example), and runs at speed 13 at 10 units or more.
    /// </summary>
    private void CrystalBrain()
    {

        if(!hasBeenTalkedTo)
        {
            agent.Stop();
            anim.SetTrigger("Idle");
        }

        if(hasBeenTalkedTo)
        {
            if(distance <= 4.5f)
            {
                agent.Stop();
                anim.SetTrigger("Idle");
            }
            else if(distance > 4.5f && distance < 10)
            {
                agent.Resume();
                agent.speed = 5;
                agent.SetDestination(player.transform.position);
                anim.SetTrigger("Walk");

            }

            if(distance >= 10)
            {
                agent.Resume();
                agent.SetDestination(player.transform.position);
                anim.SetTrigger("Run");
                agent.speed = 13;
            }
        }
    }
}
