using UnityEngine;

public class FactorySceneScript : MonoBehaviour
{

    public bool hasFoundFirstKeys;
    [SerializeField] private Rigidbody firstdoor;


    // Start is called before the first frame update
    void Start()
    {
        hasFoundFirstKeys = false;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UnlockFirstDoor()
    {
        if (!hasFoundFirstKeys)
        {
            
        }
        else if (hasFoundFirstKeys)
        {
            firstdoor.constraints = RigidbodyConstraints.None;
        }


    }
}
