/*
 * Switches from the player's camera to the killer's camera while the player stands in this trigger
 * within 25 units of the killer, and switches back at 35 units or more. PlayerInteraction is
 * disabled while the killer view is shown. Distance is refreshed in Update and read in
 * OnTriggerStay.
 */
using UnityEngine;
using UnityEngine.AI;

public class KillerCameraSwitchScript : MonoBehaviour
{
    [SerializeField]
    private Camera killerCam, playerCam;

    [SerializeField]
    private GameObject killer, player;

    [SerializeField]
    private PlayerInteraction pi;

    public bool timer;
    public float distance;

    /// <summary>
    /// Rotation of the killer camera captured in Start, restored whenever the player is more than
    /// 15 units away.
    /// </summary>
    Quaternion oghead;

    // Start is called before the first frame update
    void Start()
    {
        killerCam.enabled = false;
        oghead = killerCam.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(player.transform.position, killer.transform.position);
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            // Between 25 and 35 units neither branch runs, so whichever camera is active stays
            // active; at 30 units after a switch, for example, the killer view remains.
            if(distance <= 25.0f)
            {
                playerCam.enabled = false;
                killerCam.enabled = true;
                pi.enabled = false;
            }
            else if(distance >= 35.0f)
            {
                playerCam.enabled = true;
                killerCam.enabled = false;
                pi.enabled = true;
            }

            if(distance <= 15.0f)
            {
                killerCam.transform.LookAt(player.transform.position);
            }
            else
            {
                killerCam.transform.rotation = oghead;
            }
        }
        else if(distance >= 35.0f)
        {
            // Non-player colliders staying in the trigger also restore the player view once the
            // player is 35 or more units from the killer.
            playerCam.enabled = true;
            killerCam.enabled = false;
            pi.enabled = true;
        }
       
    }
}
