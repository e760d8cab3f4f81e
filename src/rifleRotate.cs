using UnityEngine;

/// <summary>
/// A click turns the musket up for muzzle loading (musketRot) and back level.
/// </summary>
public class rifleRotate : MonoBehaviour
{
    public static bool musketRot;

    void Start()
    {
        musketRot = false;
    }

    void OnMouseDown()
    {
        musketRot = !musketRot;
        GameObject.Find("GameObject").GetComponent<Animator>().Play(musketRot ? "RifleUp" : "RifleLevel");
    }
}
