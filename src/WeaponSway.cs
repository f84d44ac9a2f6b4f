/*
 * Makes a held weapon sway against mouse movement.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour
{
    public float amount;
    public float smoothAmount;
    Vector3 initialPosition;
    // Use this for initialization
    void Start ()
    {
        initialPosition = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update ()   // Just takes the mouse or controller movement and moves the weapon in the model
    {
        float mouseX = Input.GetAxis("Mouse X") * amount;
        float mouseY = Input.GetAxis("Mouse Y") * amount;
        Vector3 FinalPosition = new Vector3(mouseX, mouseY, 0);
        // The target is the rest position offset by the mouse delta times amount; at deltaTime
        // 0.016 and smoothAmount 10, each frame closes 16% of the gap, and with no mouse input the
        // weapon eases back to rest.
        transform.localPosition = Vector3.Lerp(transform.localPosition, FinalPosition + initialPosition, Time.deltaTime * smoothAmount);
    }
}
