/*
 * Defines a component whose Start and Update contain no code.
 */
using UnityEngine;

public class CameraSoundScript : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
