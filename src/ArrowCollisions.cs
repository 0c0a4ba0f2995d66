/*
 * Hides the assigned arrow object when any collider enters this trigger.
 */
using UnityEngine;

public class ArrowCollisions : MonoBehaviour
{
    public GameObject m_arrow;

    void OnTriggerEnter(Collider col)
    {
        m_arrow.SetActive(false);
    }
}
