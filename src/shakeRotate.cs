using UnityEngine;

/// <summary>
/// Tilts the gun: each frame its rotation covers rotateFloat of the way to rotate degrees.
/// </summary>
public class shakeRotate : MonoBehaviour
{
    public static float rotate;
    public static float rotateFloat;

    void Start()
    {
        rotate = 0;
        rotateFloat = 0.2f;
    }

    void Update()
    {
        Quaternion target = Quaternion.AngleAxis(rotate, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, rotateFloat);
    }
}
