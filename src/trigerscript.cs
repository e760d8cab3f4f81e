using UnityEngine;

/// <summary>
/// The revolver's trigger.
/// </summary>
public class trigerscript : MonoBehaviour
{
    public static bool RecoilOn;
}
