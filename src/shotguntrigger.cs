using UnityEngine;

/// <summary>
/// The pump gun's trigger.
/// </summary>
public class shotguntrigger : MonoBehaviour
{
    public static bool Shooted;
}
