using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jonflashlinglight : MonoBehaviour
{
    [SerializeField]
    private Light leftlight, rightlight;
    
    // Start is called before the first frame update
    void Start()
    {
        leftlight.enabled = false;
        StartCoroutine(lightflash());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator lightflash()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            leftlight.enabled = true;
            rightlight.enabled = false;
            yield return new WaitForSeconds(2);
            leftlight.enabled = false;
            rightlight.enabled = true;
        }
    }
}
