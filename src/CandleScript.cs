using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CandleScript : MonoBehaviour
{
    [SerializeField] private Light red;
    [SerializeField] private Light yellow;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Flicker());
    }

    // Update is called once per frame
    void Update()
    {



    }

    IEnumerator Flicker()
    {
        while(true)
        {
            red.intensity = Random.Range(.5f, 1f);
            yield return new WaitForSeconds(Random.Range(.1f, .2f));
            yellow.intensity = Random.Range(.5f, 1f);
        }

    }

    
}
