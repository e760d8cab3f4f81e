using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A localized Text: STRING is the key, shown in the current language each time it is enabled.
/// </summary>
public class tx_LOC : MonoBehaviour
{
    public string STRING;

    void OnEnable()
    {
        GetComponent<Text>().text = TextManager.GetText(STRING);
    }
}
