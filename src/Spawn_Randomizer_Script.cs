/*
 * At start, moves this item to the position and rotation of a randomly chosen waypoint.
 */
using UnityEngine;

public class Spawn_Randomizer_Script : MonoBehaviour {

    [SerializeField] GameObject[] Waypoints;
    GameObject chosenPoint;
    Quaternion chosenRotation;
	// Use this for initialization
	void Start () {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can come
        // up; an empty array throws.
        chosenPoint = Waypoints[Random.Range(0, Waypoints.Length)];
        chosenPoint = Waypoints[Random.Range(0, Waypoints.Length)];
        this.transform.position = chosenPoint.transform.position;
        this.transform.rotation = chosenPoint.transform.rotation;

        print("Item's Scrambled!");
    }

}
