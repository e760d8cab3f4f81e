using UnityEngine;

/// <summary>
/// The gatling's trigger.
/// </summary>
public class mguntrigger : MonoBehaviour
{
    public static bool zadnjiMetak;
    public static Vector3 BoltPos;
}
