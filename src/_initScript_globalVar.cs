using UnityEngine;

public class _initScript_globalVar : MonoBehaviour
{
    /// <summary>
    /// The shot's effect on the phone: a vibration.
    /// </summary>
    public static void a_PucajnEfekti()
    {
        Handheld.Vibrate();
    }
}
