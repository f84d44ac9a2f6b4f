using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KillerTextScript : MonoBehaviour
{
    [SerializeField]
    private Text killertext;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartText());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void KillerTextTimer()
    {
        // Stopping the timer by name before restarting it resets the 7-second clear, so an earlier
        // timer cannot blank a newer line early. This works because the coroutine is always
        // started with the same string name.
        StopCoroutine("timer");
        StartCoroutine("timer");
    }

    IEnumerator timer()
    {
        yield return new WaitForSeconds(7f);
        killertext.text = string.Empty;
    }

    IEnumerator StartText()
    {
        yield return new WaitForSeconds(17f);
        killertext.text = "The Void is calling again";
        KillerTextTimer();
    }

    public void firstmask()
    {
        killertext.text = "We will answer it";
        KillerTextTimer();
    }

    public void SecondMask()
    {
        killertext.text = "We always answer The Void.";
        KillerTextTimer();
    }
}
