/*
 * Stand-in for the VHS image-effect asset, not the asset itself: a behaviour that holds the
 * effect settings the game's scripts change.
 */
using UnityEngine;

public class postVHSPro : MonoBehaviour
{
    public float tapeNoiseTH = 0.944f;
    public float bleedAmount = 2f;
    public bool fisheyeOn;
    public bool lineNoiseOn;
}
