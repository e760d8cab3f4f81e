using UnityEngine;

/// <summary>
/// The flare pistol's hammer.
/// </summary>
public class orozS : MonoBehaviour
{
    public static bool cocked;
}
