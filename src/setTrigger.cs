using UnityEngine;

/// <summary>
/// The musket's set trigger.
/// </summary>
public class setTrigger : MonoBehaviour
{
    public static bool isSet;
    public static bool prstDole;
}
