using UnityEngine;

/// <summary>
/// Chooses the musket's shot sound theme.
/// </summary>
public class SndChange : MonoBehaviour
{
    public static bool defaultSnd;
    public static bool metalSnd;
    public static bool zombieSnd;
    public static bool glassSnd;
}
