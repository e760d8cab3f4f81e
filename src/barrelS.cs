using UnityEngine;

/// <summary>
/// The flare pistol's barrel.
/// </summary>
public class barrelS : MonoBehaviour
{
    public static bool barOpened;
    public static bool animRun;
}
