using UnityEngine;

/// <summary>
/// Turns the loading hints on and off.
/// </summary>
public class showTips : MonoBehaviour
{
    public static bool tipsOn;
}
