using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meowmix : MonoBehaviour
{
    [SerializeField]
    Light one, two;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(flash2());
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator flash2()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
            one.enabled = true;
            two.enabled = false;
            yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
            one.enabled = false;
            two.enabled = true;
        }
    }
}
