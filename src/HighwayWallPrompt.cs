using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighwayWallPrompt : MonoBehaviour
{
    [SerializeField] private Text storytext;




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            storytext.text = "I really shouldn't stray off the path.";
            StartCoroutine(storytexttimer2());
        }
    }

    IEnumerator storytexttimer2()
    {
        yield return new WaitForSeconds(4);
        storytext.text = string.Empty;
        
    }



}
