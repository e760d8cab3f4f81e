/*
 * Shows a weapon intro screen: a random index from 0 to 7 picks both the weapon sprite and the
 * localization key of its description. After a short delay it plays a sound and reveals a continue
 * prompt that blinks without end. Start launches NextScene, which re-rolls the index before Start
 * reads it for the sprite, so the sprite and the text match. Outside the editor a banner is hidden
 * through the current Android activity, Escape quits, and NewScene loads the main scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{
    public GameObject Snd;
    /// <summary>
    /// Static, so the chosen index stays readable from other scripts after mainScene loads.
    /// </summary>
    public static int ranR;
    private GameObject introText;
    public Sprite[] Menu_Oruzja;
    private GameObject oruzje;
    public GameObject continueGO;
    private AudioSource audSource;
    public GameObject Opis;
    /// <summary>
    /// Current alpha of the continue prompt, switched between 1 and 0.4 by ChangeAlfa.
    /// </summary>
    private float alfa;
    /// <summary>
    /// Eight description rows, one for each possible ranR value from 0 to 7; the second dimension
    /// holds a single string.
    /// </summary>
    public static string[,] oruzja_opis = new string[8, 1]
	{
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 2 in - 5 cm\n\n\n\n\n\n\n\n                                         Rhino 200DS Black Finish\nDefense revolver, offers great concealability thanks to a very unusual profile. The flat cylinder grants maximum comfort..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 2 in - 5 cm\n\n\n\n\n\n\n\n                                       Rhino 20DS Hard Chrome Finish\nDefense revolver, offers great concealability thanks to a very unusual profile. The flat cylinder grants maximum comfort..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 4 in - 10 cm\n\n\n\n\n\n\n\n                                          Rhino 40DS Black Finish\nThe new Ixdenia Rhino has revolutionized the revolver with a patented design that tames the prehistoric characteristic that most revolvers possess..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 4 in - 10 cm\n\n\n\n\n\n\n\n                                        Rhino 40DS Hard Chrome Finish\nThe new Ixdenia Rhino has revolutionized the revolver with a patented design that tames the prehistoric caracteristic that most revolvers possess..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 5 in - 12,7 cm\n\n\n\n\n\n\n\n                                             Rhino 50DS Black Finish\nThe new Ixdenia Rhino has revolutionized the revolver with a patented design that tames the prehistoric caracteristic that most revolvers possess..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 5 in - 12,7 cm\n\n\n\n\n\n\n\n                                         Rhino 50DS Hard Chrome Finish\nThe new Ixdenia Rhino has revolutionized the revolver with a patented design that tames the prehistoric caracteristic that most revolvers possess..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 6 in - 15,2 cm\n\n\n\n\n\n\n\n                                         Rhino 60DS Black Finish Target\nShooting version, featuring a new standard in competition. Different grips size and finish available for maximum comfort..."},
	{"Shots: 6 rnds\nAction: Double & Single\nCaliber: 357Mag\nBarrel: 6 in - 15,2 cm\n\n\n\n\n\n\n\n                                         Rhino 60DS Hard Chrome Finish\nTarget Shooting version, featuring a new standard in competition. Different grips size and finish available for maximum comfort..."}
	};
    void OnEnable()
    {
    }
    void Start()
    {
        audSource = GetComponent<AudioSource>();
        introText = GameObject.Find("Panel");
        // Random.Range with ints excludes the upper bound, so this gives 0 to 7; NextScene
        // overwrites it at once.
        ranR = Random.Range(0, 8);
        // StartCoroutine runs NextScene synchronously up to its first yield, so the re-rolled ranR
        // is already set when the sprite below is assigned.
        StartCoroutine(NextScene());
        alfa = 1;
        oruzje = GameObject.Find("PanelOruzje");
        // Menu_Oruzja needs at least eight sprites so that every ranR value is a valid index.
        oruzje.GetComponent<Image>().sprite = Menu_Oruzja[ranR];

        if(!Application.isEditor)
        {
        // The using blocks dispose both Java wrappers once the call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
        jo.Call("HideBanner", "");
        }
        }
        }
    }
   
    IEnumerator NextScene()
    {
      
		ranR = Random.Range(0, 8);
        // Builds the localization key from the index, e.g. ranR 3 gives "WeaponInfo13".
        Opis.GetComponent<tx_LOC>().STRING = "WeaponInfo1" + ranR;
        // Deactivating and then reactivating fires Opis's OnDisable and OnEnable, so its
        // components run their enable handling again with the new key.
        Opis.SetActive(false);
        Opis.SetActive(true);

        Debug.Log(ranR);
        // Two half-second waits give one second before the sound; the prompt appears half a second
        // after it.
        yield return new WaitForSeconds(.5f);
        yield return new WaitForSeconds(.5f);
        audSource.Play();
         
        yield return new WaitForSeconds(.5f);
        
        continueGO.SetActive(true);
        StartCoroutine(ChangeAlfa());
        // alfa is still 1 here, because ChangeAlfa waits 0.8 seconds before its first change.
        continueGO.GetComponent<Text>().color = new Color(1, 1, 1, alfa);
    }


    IEnumerator ChangeAlfa()
    {
        yield return new WaitForSeconds(.8f);
        alfa = .4f;
        continueGO.GetComponent<Text>().color = new Color(1, 1, 1, alfa);
        yield return new WaitForSeconds(.8f);
        alfa = 1;
        continueGO.GetComponent<Text>().color = new Color(1, 1, 1, alfa);
        // Starts the next 1.6-second blink cycle; the current coroutine ends right after, so only
        // one blink loop is running.
        StartCoroutine(ChangeAlfa());
    }

    public void NewScene()
    {
        Application.LoadLevel("mainScene");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
