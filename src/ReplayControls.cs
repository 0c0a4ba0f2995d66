using UnityEngine;

/// <summary>
/// The replay controls of the boom lift scene. GameManager keeps a reference; nothing reads it yet.
/// </summary>
public class ReplayControls : MonoBehaviour
{
}
