using UnityEngine;

public class onetimecuescript : MonoBehaviour
{
    public bool hasHap;

    [SerializeField]
    AudioSource audio;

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
        if(other.transform.tag == "Player" && !hasHap)
        {
            hasHap = true;
            audio.Play();
        }
    }
}
