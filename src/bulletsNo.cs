using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round counter of the slide guns, on "gui_bullets": Bullets counts every round in the gun, the
/// chambered one too; the magazine holds max_bullets. Its Text shows the count.
/// </summary>
public class bulletsNo : MonoBehaviour
{
    public static int Bullets;
    public static int max_bullets = 4;

    int shown = -1;

    void Start()
    {
        Bullets = 0;
        max_bullets = 4;
    }

    void Update()
    {
        if (Bullets != shown)
        {
            shown = Bullets;
            GetComponent<Text>().text = Bullets.ToString();
        }
    }

    public void dec_bulets()
    {
        Bullets--;
    }
}
