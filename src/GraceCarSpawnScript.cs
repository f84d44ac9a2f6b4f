using UnityEngine;

public class GraceCarSpawnScript : MonoBehaviour
{
    [SerializeField] private GameObject[] spawnpoints;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = spawnpoints[Random.Range(0, spawnpoints.Length)].transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
