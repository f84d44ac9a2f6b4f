using UnityEngine;

public class knocktrigscript : MonoBehaviour
{
    private AudioSource knock;
    bool hashap;

    // Start is called before the first frame update
    void Start()
    {
       knock =  GetComponentInChildren<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && !hashap)
        {
            hashap = true;
            knock.Play();
        }
    }
}
