using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class talvebexToiletScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource flush;
    public bool isHap;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FlushToilet()
    {
        StartCoroutine(FlushCo());
    }

    IEnumerator FlushCo()
    {
        if (!isHap)
        {
            flush.Play();
            isHap = true;
            yield return new WaitForSeconds(12);
            isHap = false;
        }
    }
}
