using UnityEngine;

/// <summary>
/// Turns the musket up for muzzle loading and back.
/// </summary>
public class rifleRotate : MonoBehaviour
{
    public static bool musketRot;
}
