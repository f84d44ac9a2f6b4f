/*
 * On its first call, Breakout plays a sound, reactivates Farmer through ActiveKiller and sends its
 * agent to where the player stands at that moment, then swaps the walking audio.
 */
using UnityEngine;

public class BreakoutScript : MonoBehaviour
{
    bool hashappened;
    GameObject farmer;
    [SerializeField] AudioSource breakoutsfx;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so Farmer must be active when Start runs.
        farmer = GameObject.Find("Farmer");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Breakout ()
    {
        if(!hashappened)
        {
        breakoutsfx.Play();
        hashappened = true;
        farmer.SetActive(true);
        farmer.GetComponent<BadGuyForestScript>().ActiveKiller();
        farmer.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.Find("FPSController").transform.position);
        GameObject.Find("Walk").GetComponent<AudioSource>().Stop();
        GameObject.Find("ForestWalk").GetComponent<AudioSource>().Play();
        }
    }
}
