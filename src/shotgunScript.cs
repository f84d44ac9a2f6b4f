/*
 * Fires a hitscan shotgun on right mouse click. Each shot plays the level's animation trigger, the
 * sound and a brief muzzle flash, and spends one round. It then casts a 30-unit ray from the
 * player camera, and an Enemy hit is killed and the player's canDieBad flag cleared. Ammo starts
 * at one round, or 5000 in level 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shotgunScript : MonoBehaviour {

    public int ammo;

    [SerializeField] GameObject playercam;
    [SerializeField] Animator anim;
    [SerializeField] AudioSource shotSound;
    [SerializeField] Light flash;
    [SerializeField] GameObject muzzle;	

	// Use this for initialization
	void Start () {
        ammo = 1;
		if(Application.loadedLevel == 1)
        {
            ammo = 5000;
        }
    }
	
	// Update is called once per frame
	void Update () {
        ShotgunShoot();
	}

    public void ShotgunShoot()
    {
        if (Input.GetMouseButtonDown(1))
        {
            // With no rounds left, a click only logs a message: no animation, sound or ray.
            if(ammo >= 1)
            {
                if(Application.loadedLevel == 1)
                {
                    anim.SetTrigger("Shoot_Midnight");    
                }

                if(Application.loadedLevel == 0)
                {
                    anim.SetTrigger("Shoot");
                }
                // The round is spent before the raycast, so a miss still uses it.
                ammo--;
                shotSound.Play();
                StartCoroutine(lightflash());
                RaycastHit hit;

                if (Physics.Raycast(playercam.transform.position, playercam.transform.forward, out hit, 30))
                {
                    print(hit.transform.name);

                    // Every object tagged Enemy is expected to carry a WeepingAngelsScript; isDead
                    // is set before Kill is called.
                    if(hit.transform.tag == "Enemy")
                    {
                        hit.transform.GetComponent<WeepingAngelsScript>().isDead = true;
                        hit.transform.GetComponent<WeepingAngelsScript>().Kill();
                        GameObject.Find("FPSController").GetComponent<PlayerInteraction>().canDieBad = false;
                    }
                }

            }
            else
            {
                print("Out of Ammo!");
            }
        }
    }


    public void putaway()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Light and muzzle are shown for 0.1 seconds; each shot starts its own coroutine.
    /// </summary>
    IEnumerator lightflash()
    {
        flash.enabled = true;
        muzzle.SetActive(true);
        yield return new WaitForSeconds(.1f);
        flash.enabled = false;
        muzzle.SetActive(false);
    }
}
