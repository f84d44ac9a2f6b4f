/*
 * Ties the blood overlay's opacity to player health each frame by writing playerHealth into the
 * alpha of a cached copy of the image colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodOverlayScript : MonoBehaviour
{
    PlayerInteraction playerint;
    Image blood;
    Color imga;
    // Start is called before the first frame update
    void Start()
    {
        playerint = GameObject.Find("FPSController").GetComponent<PlayerInteraction>();
        blood = GameObject.Find("Bloodsil").GetComponent<Image>();
        imga = blood.color;
    }

    // Update is called once per frame
    void Update()
    {
        imga.a = playerint.playerHealth;
        blood.color = imga;
    }
}
