using UnityEngine;

/// <summary>
/// The musket's hammer.
/// </summary>
public class orozFlint : MonoBehaviour
{
    public static bool halfCocked;
    public static bool cocked;
}
