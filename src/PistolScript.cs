/*
 * Shows the pistol only while hasWep is set. On a right-click it fires a single shot: a 150-unit
 * ray from the player camera that, on hitting an Enemy-tagged object, disables its Animator,
 * BadGuyForestScript and NavMeshAgent and kills the assigned PuppetMaster. Once ammo is spent,
 * right-clicks play the empty-magazine sound.
 */
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.AI;

public class PistolScript : MonoBehaviour
{
    [SerializeField]
    private GameObject pistol;

    [SerializeField]
    private GameObject playerCam;

    [SerializeField]
    private AudioSource gunshot, emptymag;

    [SerializeField]
    private PuppetMaster puppet;

    public bool hasWep;
    public int ammo;
    // Start is called before the first frame update
    void Start()
    {
        hasWep = false;
        ammo = 1;
    }

    // Update is called once per frame
    void Update()
    {
        GunToggle();
    }

    public void GunToggle()
    {
        if(!hasWep)
        {
            pistol.SetActive(false);
        }
        else if(hasWep)
        {
            pistol.SetActive(true);
            // Button 1 is the right mouse button, and GetMouseButtonDown is true only on the frame
            // it is pressed.
            if(Input.GetMouseButtonDown(1))
            {
                if(ammo >= 1)
                {
                    // Ammo drops to zero before the ray is cast, so a miss still spends the one
                    // round.
                    ammo = 0;
                    gunshot.Play();
                    RaycastHit hit;
                    if(Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, 150f))
                    {
                        if(hit.transform.tag == "Enemy")
                        {
                            hit.transform.GetComponent<Animator>().enabled = false;
                            hit.transform.GetComponent<BadGuyForestScript>().enabled = false;
                            hit.transform.GetComponent<NavMeshAgent>().enabled = false;
                            // The PuppetMaster killed is the serialized one, not one found on the
                            // hit object.
                            puppet.Kill();
                        }
                    }
                }
                else if(ammo <= 0)
                {
                    emptymag.Play();
                }
            }
        }
    }
}
