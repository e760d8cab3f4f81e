using UnityEngine;

/// <summary>
/// Chooses the musket's shot sound theme: a click moves to the next, one on at a time.
/// </summary>
public class SndChange : MonoBehaviour
{
    public static bool defaultSnd;
    public static bool metalSnd;
    public static bool zombieSnd;
    public static bool glassSnd;

    void Start()
    {
        defaultSnd = true;
        metalSnd = zombieSnd = glassSnd = false;
    }

    void OnMouseDown()
    {
        bool wasDefault = defaultSnd;
        defaultSnd = glassSnd;
        glassSnd = zombieSnd;
        zombieSnd = metalSnd;
        metalSnd = wasDefault;
        Debug.Log("defaultSnd " + defaultSnd + " metalSnd " + metalSnd + " zombieSnd " + zombieSnd + " glassSnd " + glassSnd);
    }
}
