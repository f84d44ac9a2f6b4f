using UnityEngine;

public class itemRandomizationScript : MonoBehaviour
{
    [SerializeField] private GameObject[] spawnPoints;
    Vector3 startPosition;
    Quaternion startRotation;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
