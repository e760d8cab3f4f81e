using UnityEngine;

/// <summary>
/// The revolver's cylinder: metakid is the chamber under the hammer (60..360, 60 a chamber),
/// bulletNState each chamber's round (0 empty, 1 live, 2 spent).
/// </summary>
public class guncontrol : MonoBehaviour
{
    public static int metakid;
    public static int metakint;
    public static int bulletnumber;
    public static int bullet1State;
    public static int bullet2State;
    public static int bullet3State;
    public static int bullet4State;
    public static int bullet5State;
    public static int bullet6State;
    public static bool metakplustrig;
    public static bool moontrig;
    public static bool emptytrig;
    public static bool fireend;
    public static int NoOfShots;
    public static int P;
}
