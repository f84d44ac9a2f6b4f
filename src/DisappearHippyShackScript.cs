/*
 * Shows a creeping decoy for two seconds the first time the player enters this trigger, unless
 * hasSeenClipboard is already set. hasHappened limits it to one showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisappearHippyShackScript : MonoBehaviour
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject decoy;
    [SerializeField] private GameObject mask;
    [SerializeField] private GameObject otherdecoy;
    [SerializeField] private Animator decoyanim;


    public bool hasSeenClipboard;
    public bool hasHappened;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.transform.name == "FPSController" && !hasSeenClipboard && !hasHappened)
        {
            hasHappened = true;

            StartCoroutine(creeptimer());
        }
    }

    /// <summary>
    /// Activates otherdecoy, fires the Creep trigger on decoyanim, then hides otherdecoy again
    /// after 2 s.
    /// </summary>
    IEnumerator creeptimer()
    {
        otherdecoy.SetActive(true);
        decoyanim.SetTrigger("Creep");
        yield return new WaitForSeconds(2);
        otherdecoy.SetActive(false);


    }
}
