using UnityEngine;

/// <summary>
/// Marks the lift's steering direction. LiftController keeps a reference; nothing reads it yet.
/// </summary>
public class SteerDirection : MonoBehaviour
{
}
