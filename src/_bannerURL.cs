/*
 * Tags its object as banner at start; openHere opens _banner.currentUrl.
 */
using UnityEngine;

public class _bannerURL : MonoBehaviour {

    void Start() {
        gameObject.tag = "banner";
    }

    public void openHere()
    {
        Application.OpenURL(_banner.currentUrl);
        Debug.LogWarning(_banner.currentUrl);
    }

   

}
