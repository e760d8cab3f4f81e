using UnityEngine;

/// <summary>
/// The round counter of the slide guns.
/// </summary>
public class bulletsNo : MonoBehaviour
{
    public static int Bullets;
    public static int max_bullets;

    public void dec_bulets()
    {
    }
}
