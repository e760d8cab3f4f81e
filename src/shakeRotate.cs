using UnityEngine;

/// <summary>
/// Tilts the gun: rotate degrees, reached by rotateFloat of the way each frame.
/// </summary>
public class shakeRotate : MonoBehaviour
{
    public static float rotate;
    public static float rotateFloat;
}
