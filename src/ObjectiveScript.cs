/*
 * Shows a new objective by fading the objective text out, swapping its text after 2 seconds,
 * fading it in, and fading it out again 8 seconds later. Callers choose the objective by passing a
 * coroutine's name to ObjectiveChange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class objectiveScript : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private Text objective;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void ObjectiveChange(string objectiveName)
    {
        // StartCoroutine with a string looks up the IEnumerator method by name on this component,
        // so the argument must match one exactly, such as CopsWait. Two calls within 10 seconds
        // run overlapping sequences on the same Animator and Text.
        StartCoroutine(objectiveName);
    }

    IEnumerator SecondObjective()
    {
        anim.SetTrigger("Fadeout");
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Fadein");
        objective.text = "Find a way into the office";
        yield return new WaitForSeconds(8f);
        anim.SetTrigger("Fadeout");
    }

    IEnumerator Crowbar()
    {
        anim.SetTrigger("Fadeout");
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Fadein");
        objective.text = "Find something to pry the door open with";
        yield return new WaitForSeconds(8f);
        anim.SetTrigger("Fadeout");
    }

    /// <summary>
    /// Shows the same text as SecondObjective.
    /// </summary>
    IEnumerator Clerk()
    {
        anim.SetTrigger("Fadeout");
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Fadein");
        objective.text = "Find a way into the office";
        yield return new WaitForSeconds(8f);
        anim.SetTrigger("Fadeout");
    }

    IEnumerator CopsWait()
    {
        anim.SetTrigger("Fadeout");
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Fadein");
        objective.text = "Survive until the police get here";
        yield return new WaitForSeconds(8f);
        anim.SetTrigger("Fadeout");
    }
}
