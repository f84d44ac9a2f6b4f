using UnityEngine;

public class midnightCheckScript : MonoBehaviour
{
    public bool isMidnight;
    static bool hashap;

    // Start is called before the first frame update
    void Start()
    {
        print("It's Midnight, precisely " + System.DateTime.Now);
        Application.LoadLevel(1);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
