using UnityEngine;

public class disappearBoxScript : MonoBehaviour
{
    [SerializeField] private AudioSource cue;
    bool hashap;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        
    }

    [SerializeField] private AudioSource ambientMusic;
    private void OnTriggerEnter(Collider other)
    {
        if(!hashap)
        {
            hashap = true;
            cue.Play();
            ambientMusic.Stop();
        }
    }

}
