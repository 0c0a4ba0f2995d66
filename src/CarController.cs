using UnityEngine;

/// <summary>
/// Drives the lift's wheeled base from the operator's Horizontal and Vertical axes. The Rigidbody is
/// pushed along the transform's forward axis, never faster than m_Topspeed, and steering turns the
/// base. LiftController lowers m_Topspeed whenever the boom is off its rest.
/// </summary>
public class CarController : MonoBehaviour
{
    public float m_Topspeed = 4.8f;

    const float acceleration = 2f; // Speed gained per second at full throttle.
    const float turnSpeed = 30f; // Degrees per second at full steering.

    void FixedUpdate()
    {
        Move(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f, 0f);
    }

    /// <summary>
    /// steering and accel run from -1 to 1; footbrake and handbrake from 0 to 1 slow the base toward
    /// a stop. Move(0, 0, 0, 0) keeps the current speed.
    /// </summary>
    public void Move(float steering, float accel, float footbrake, float handbrake)
    {
        Rigidbody body = GetComponent<Rigidbody>();
        float speed = Vector3.Dot(body.velocity, transform.forward) + accel * acceleration * Time.deltaTime;
        speed = Mathf.Lerp(speed, 0f, footbrake + handbrake);
        speed = Mathf.Clamp(speed, -m_Topspeed, m_Topspeed);

        transform.Rotate(new Vector3(0, steering * turnSpeed * Time.deltaTime, 0));
        body.velocity = transform.forward * speed;
    }

    // The engine sound is the AudioSource on this object.
    public void DisableAudio()
    {
        GetComponent<AudioSource>().mute = true;
    }

    public void EnableAudio()
    {
        GetComponent<AudioSource>().mute = false;
    }
}
