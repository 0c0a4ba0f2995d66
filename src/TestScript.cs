/*
 * Each frame, reads the local height of platform_back under the scissor_lift object and switches
 * this rigidbody's drag and the two pothole guards' rotations between a lowered and a raised
 * setting.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    [Header("Platform Monitoring")]
    //A method for keeping track of the current platform height coordinate
    public float platformHeight;

    public GameObject potholeGuard_Left;
    public GameObject potholeGuard_Right;

    public GameObject m_scissorChild;

    Rigidbody m_rigidbody;

    void Update()
    {
        m_scissorChild = GameObject.Find("scissor_lift");
        platformHeight = m_scissorChild.transform.Find("platform_back").localPosition.y;

        m_rigidbody = GetComponent<Rigidbody>();

        // At 12.3 or below drag is 3 and the guards take the first pose; e.g. 12.4 gives drag 6
        // and the second pose.
        if (platformHeight <= 12.3)
        {
            m_rigidbody.drag = 3.0f;
            potholeGuard_Left.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 270.0f);
            potholeGuard_Right.transform.localEulerAngles = new Vector3(270.0f, 0.0f, 0.0f);
        }
        else if (platformHeight > 12.3)
        {
            m_rigidbody.drag = 6.0f;
            potholeGuard_Left.transform.localEulerAngles = new Vector3(270.0f, 270.0f, 90.0f);
            potholeGuard_Right.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 270.0f);
        }

    }
}
