using UnityEngine;

public class Lorveza_TV : MonoBehaviour
{
    [SerializeField]
    private GameObject ChannelOne, ChannelTwo, ChannelThree, ChannelFour;
    [SerializeField]
    private Light tvlight;
    public int rand;
    // Start is called before the first frame update
    void Start()
    {
        rand = Random.Range(1, 5);

        if (rand == 1)
        {
            ChannelOne.SetActive(true);
        }
        if (rand == 2)
        {
            ChannelTwo.SetActive(true);
        }
        if (rand == 3)
        {
            ChannelThree.SetActive(true);
        }
        if (rand == 4)
        {
            ChannelFour.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
