using UnityEngine;

/// <summary>
/// The musket's hammer ("Oroz"): a click takes a down hammer to half cock, and a half-cocked one to
/// full cock. triggerFlint lets it down again.
/// </summary>
public class orozFlint : MonoBehaviour
{
    public static bool halfCocked;
    public static bool cocked;

    void Start()
    {
        halfCocked = false;
        cocked = false;
    }

    void OnMouseDown()
    {
        if (!halfCocked && !cocked)
        {
            halfCocked = true;
            GetComponent<Animator>().Play("orozHalfCock");
            GetComponent<AudioSource>().Play();
        }
        else if (halfCocked)
        {
            halfCocked = false;
            cocked = true;
            GetComponent<Animator>().Play("orozCock");
            GetComponent<AudioSource>().Play();
        }
    }
}
