/*
 * Stand-in for Unity's Standard Assets (first-person controller and rigidbody dragging), not the
 * assets themselves: the two behaviours the game's scripts switch on and off and tune.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5f;
        public float m_RunSpeed = 10f;
    }
}

namespace UnityStandardAssets.Utility
{
    public class DragRigidbody : MonoBehaviour { }
}
