using UnityEngine;

/// <summary>
/// On the "_init" object of every scene: the game's settings, and the language loaded at start.
/// </summary>
public class main_init : MonoBehaviour
{
    public static bool _unlimitAmmo;
    public static bool ShowTipsOnStart;
    public static bool VariousSnd;
    public static bool[] checkKontrole_b = new bool[4];

    void Awake()
    {
        // local_en is the only language file, and SetLanguage falls back to it anyway.
        TextManager.GetInstance().SetLanguage("local_en");
    }

    /// <summary>
    /// Sent by lockSC after many shots: the phone's activity shows a full-screen ad.
    /// </summary>
    void SarzerReklama()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ShowFullScreenAd", "");
                }
            }
        }
    }
}
