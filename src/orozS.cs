using UnityEngine;

/// <summary>
/// The flare pistol's hammer ("Oroz"): a click cocks it, and triggerS lets it forward.
/// </summary>
public class orozS : MonoBehaviour
{
    public static bool cocked;

    void Start()
    {
        cocked = false;
    }

    void OnMouseDown()
    {
        if (!cocked)
        {
            cocked = true;
            GetComponent<Animator>().Play("orozBack");
            GetComponent<AudioSource>().Play();
        }
    }
}
