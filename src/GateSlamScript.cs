/*
 * Runs a two-stage gate event when the player enters this trigger. The first entry freezes the
 * companion (idle trigger, agent off, hasBeenTalkedTo cleared), closes the gate with sound and
 * sets the player's checkpoint flag. A later entry while hasBoltCutters is set, once only, shows
 * the dead-companion scene, hides the farmer and moves it to FarmerTele, calls WheresCrystal and
 * stops the chase music.
 */
using UnityEngine;

public class GateSlamScript : MonoBehaviour
{
    private bool hasHappened;
    public bool hasBoltCutters;
    private bool hasHappened2;
    private GameObject farmer;
    private GameObject farmertele;
    [SerializeField] private Animator gateanim;
    [SerializeField] private AudioSource gatesfx;
    [SerializeField] private GameObject crystalpos;
    [SerializeField] private AudioSource joncue;
    [SerializeField] private AudioSource ptsd;
    [SerializeField] private AudioSource chasemusic;


    // Start is called before the first frame update
    void Start()
    {
        hasBoltCutters = false;
        // Cached while the farmer is still active, since GameObject.Find skips inactive objects
        // and the second stage deactivates the farmer.
        farmer = GameObject.Find("Farmer");
        farmertele = GameObject.Find("FarmerTele");
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            if(!hasHappened)
            {
                GameObject.Find("Crystal").GetComponent<Animator>().SetTrigger("Idle");
                GameObject.Find("Crystal").GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                GameObject.Find("Crystal").GetComponent<CrystalForestScript>().hasBeenTalkedTo = false;
                hasHappened = true;
                gateanim.SetTrigger("Trap2");
                joncue.Play();
                gatesfx.Play();
                GameObject.Find("FPSController").GetComponent<PlayerInteraction>().checkpoint = true;
            }

            // This is not an else. If hasBoltCutters is already true on the first entry, both
            // stages run in the same call.
            if(hasBoltCutters && !hasHappened2)
            {
                hasHappened2 = true;
                ptsd.Play();
                GameObject.Find("DeadCrystalScene").GetComponent<Animator>().SetTrigger("Appear");
                farmer.SetActive(false);
                farmer.transform.position = farmertele.transform.position;
                GameObject.Find("FPSController").GetComponent<ItemInteraction>().WheresCrystal();
                chasemusic.Stop();


            }

        }
    }


}
