/*
 * Shows a minutes:seconds countdown. When it runs out, or when EndCountdown is called, the display
 * fades and a police car appears. Update redraws the text from minuteint and secondint every
 * frame, CountDownStart launches the ticking coroutine, and EndCountdown stops it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class countdownScript : MonoBehaviour
{
    [SerializeField] string minute;
    [SerializeField] string second;
    public int minuteint;
    public int secondint;
    [SerializeField] Animator anim;
    [SerializeField] Text timeText;
    [SerializeField] private GameObject policeCar;
    [SerializeField] private Animator panim;


    // Start is called before the first frame update
    void Start()
    {
        minuteint = 0;
        secondint = 15;



    }

    // Update is called once per frame
    void Update()
    {
        minute = minuteint.ToString(minute);
        second = secondint.ToString(second);
        // Single-digit seconds are padded, so 0 minutes 5 seconds shows as 0:05.
        if(secondint <=9)
        {
            timeText.text = minuteint + ":0" + secondint;
        }
        else
        {
            timeText.text = minuteint + ":" + secondint;
        }
        

    }

    private void OnEnable()
    {
        anim.SetTrigger("Fadein");


    }

    public void CountDownStart()
    {
        StartCoroutine(Countdown());

    }

    public void EndCountdown()
    {
        StopAllCoroutines();
        anim.SetTrigger("Fadeout");
        policeCar.SetActive(true);
        panim.SetTrigger("Police");

    }

    /// <summary>
    /// Starting from the 0:15 set in Start, the timer reads 0:14 after one second and 0:00 after
    /// fifteen. The sixteenth tick fades the display, and the police car follows 5 s later. Seconds
    /// only count down while between 1 and 49. At 0 seconds with minutes left, a minute is taken
    /// off and the seconds reset to 49.
    /// </summary>
    IEnumerator Countdown()
    {
        for(; ; )
        {
            yield return new WaitForSeconds(1);

            if(minuteint > 0 || secondint > 0)
            {
                if(secondint > 0 && secondint <= 49)
                {
                    secondint = secondint - 1;

                }
                if(secondint == 0 && minuteint != 0)
                {
                    minuteint = minuteint - 1;
                    secondint = 49;
                }



            }
            else
            {
                anim.SetTrigger("Fadeout");
                yield return new WaitForSeconds(5f);
                break;
                
            }

        }

        print("Timer completed");
        policeCar.SetActive(true);
        panim.SetTrigger("Police");

    }

    
}
