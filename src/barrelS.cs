using UnityEngine;
using System.Collections;

/// <summary>
/// The flare pistol's barrel: a click opens or closes it; animRun holds while it moves.
/// </summary>
public class barrelS : MonoBehaviour
{
    public static bool barOpened;
    public static bool animRun;

    void Start()
    {
        barOpened = false;
        animRun = false;
    }

    void OnMouseDown()
    {
        if (!animRun)
        {
            StartCoroutine(Move());
        }
    }

    IEnumerator Move()
    {
        animRun = true;
        barOpened = !barOpened;
        GetComponent<Animator>().Play(barOpened ? "barrelOpen" : "barrelClose");
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        animRun = false;
    }
}
