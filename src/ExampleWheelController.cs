/*
 * Spins a wheel with arrow-key torque during physics steps and passes its spin rate to a
 * motion-vector material.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    /// <summary>
    /// Caching the property ID avoids a string lookup every physics step.
    /// </summary>
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    private void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void FixedUpdate()
    {
        // Up applies negative x torque and down applies positive; with neither key pressed, the
        // wheel coasts.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // The spin is divided by 100 and clamped to ±0.25: a spin of -20 rad/s about x gives 0.2,
        // while -50 gives 0.5, which is clamped to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
        }
    }
}
