using UnityEngine;

/// <summary>
/// Turns the loading hints on and off; they start on when main_init.ShowTipsOnStart is set.
/// </summary>
public class showTips : MonoBehaviour
{
    public static bool tipsOn;

    void Start()
    {
        tipsOn = main_init.ShowTipsOnStart;
    }

    void OnMouseDown()
    {
        tipsOn = !tipsOn;
        Debug.Log("tipsOn " + tipsOn);
    }
}
