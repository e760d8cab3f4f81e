using UnityEngine;

/// <summary>
/// The musket's ramrod.
/// </summary>
public class sipkaFlint : MonoBehaviour
{
    public static bool animRun;
    public static bool rodRammed;
    public static bool prstDole;
}
