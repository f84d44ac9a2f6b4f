/*
 * Spins a Rigidbody about its local X axis while the up or down arrow is held. The resulting spin
 * rate is passed to a shader property on a separate renderer, so its motion vector material
 * follows the rotation.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer; // A renderer with a per-object motion vector material
    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's angular speed cap so the wheel can spin fast enough to fill the shader
        // range below.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.UpArrow)){
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration , 0, 0), ForceMode.Acceleration);
        } else if (Input.GetKey(KeyCode.DownArrow)){
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Example: an angular velocity x of -20 gives 0.2. Any spin faster than 25 rad/s is
        // clamped to ±0.25 on the next line.
        float motionAmount = -m_Rigidbody.angularVelocity.x/100f;
        if (motionVectorRenderer) {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));     
        }
    }

    static class Uniforms // uniform name caching
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
