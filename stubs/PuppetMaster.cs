/*
 * Stand-in for the ragdoll asset's PuppetMaster, not the asset itself: a behaviour that Kill
 * turns from alive to dead.
 */
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public bool isAlive = true;
        public void Kill() => isAlive = false;
    }
}
