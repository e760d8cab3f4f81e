using UnityEngine;

/// <summary>
/// The musket's set trigger: a press sets it (isSet), and triggerFlint fires only once it is set.
/// </summary>
public class setTrigger : MonoBehaviour
{
    public static bool isSet;
    public static bool prstDole;

    // Awake, so that triggerFlint's Start can keep it set when it has no set trigger.
    void Awake()
    {
        isSet = false;
        prstDole = false;
    }

    void OnMouseDown()
    {
        prstDole = true;
        isSet = true;
        GetComponent<Animator>().Play("setTrigger");
        GetComponent<AudioSource>().Play();
    }

    void OnMouseUp()
    {
        prstDole = false;
    }
}
