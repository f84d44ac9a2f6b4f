using UnityEngine;

public class itemRandomizationScript : MonoBehaviour
{
    [SerializeField] private GameObject[] spawnPoints;
    Vector3 tran;
    Quaternion quat;

    // Start is called before the first frame update
    void Start()
    {
        tran = transform.position;
        quat = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
