using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lookatscript : MonoBehaviour
{
    [SerializeField]
    private GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LookAt());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LookAt()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            gameObject.transform.LookAt(cam.transform.position);
        }
    }
}
