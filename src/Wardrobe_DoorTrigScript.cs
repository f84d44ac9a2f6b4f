using UnityEngine;

public class Wardrobe_DoorTrigScript : MonoBehaviour
{

    [SerializeField]
    Wardrobe_Script wds;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Toggle()
    {

        wds.DoorFunc();
    }
}
