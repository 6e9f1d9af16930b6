using UnityEngine;

/// <summary>
/// Text that floats over a 3D object (driven by Floating3D).
/// </summary>
public class FloatingText : MonoBehaviour
{
}
