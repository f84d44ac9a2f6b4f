using UnityEngine;
using UnityEngine.UI;

public class CrystalBodyRevealText : MonoBehaviour
{
    [SerializeField] private AudioSource bodyCue;
    [SerializeField] private ItemInteraction itemint;
    private bool hasHap;

    // Start is called before the first frame update
    void Start()
    {
        hasHap = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player" && !hasHap)
        {
            hasHap = true;
            bodyCue.Play();
            itemint.BodyDeath();
        }

    }

    
}
