using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndCredits_Manager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(creditroll());
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(7);
        }
        

    }

    IEnumerator creditroll()
    {
        yield return new WaitForSeconds(100);
        Application.LoadLevel(5);
    }
}
