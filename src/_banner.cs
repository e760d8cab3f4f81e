using UnityEngine;

/// <summary>
/// The banner being shown: its link becomes currentUrl when it is enabled.
/// </summary>
public class _banner : MonoBehaviour
{
    public static string currentUrl;
    public string url;

    void OnEnable()
    {
        currentUrl = url;
    }
}
