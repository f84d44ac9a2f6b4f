/*
 * Destroys a configured object the first time any collider enters this trigger after the player's
 * ItemInteraction reports the bed was clicked. Entries before that are ignored and do not use up
 * the one-time event.
 */
using UnityEngine;

public class ClerkDisappearScript : MonoBehaviour
{
    [SerializeField] private GameObject itemToDestroy;
    [SerializeField] private GameObject itemToSpawn;
    private Animator cardrive;
    private AudioSource cardrivesfx;
    [SerializeField] private GameObject spawnpoint;
    private ItemInteraction item;
    bool hasHappened;
    public bool clerkVanish;



    // Start is called before the first frame update
    void Start()
    {
        // This must run before any trigger entry, since OnTriggerEnter reads hasClickedBed through
        // this reference.
        item = GameObject.Find("FPSController").GetComponent<ItemInteraction>();
    }

    // Update is called once per frame
    void Update()
    {
        


    }


    void OnTriggerEnter(Collider other)
    {
        if(item.hasClickedBed && !hasHappened)
        {
            hasHappened = true;
            Destroy(itemToDestroy);
            if(clerkVanish)
            {
                
            }



        }

    }





}
