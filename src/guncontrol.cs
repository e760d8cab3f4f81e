using UnityEngine;

/// <summary>
/// The revolver's cylinder: metakid is the chamber under the hammer (60..360, 60 a chamber),
/// bulletNState each chamber's round (0 empty, 1 live, 2 spent).
/// </summary>
public class guncontrol : MonoBehaviour
{
    public static int metakid = 60;
    public static int metakint;
    public static int bulletnumber = 6;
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

    bool metakplusSeen;

    void Start()
    {
        metakid = 60;
        metakint = 0;
        bulletnumber = 6;
        bullet1State = bullet2State = bullet3State = bullet4State = bullet5State = bullet6State = 0;
        metakplustrig = moontrig = emptytrig = fireend = false;
        NoOfShots = 0;
        P = 0;
    }

    /// <summary>
    /// The state of the chamber at a metakid, counted modulo six chambers, so 420 is 60.
    /// </summary>
    public static ref int Chamber(int id)
    {
        switch ((id / 60 + 5) % 6)
        {
            case 0: return ref bullet1State;
            case 1: return ref bullet2State;
            case 2: return ref bullet3State;
            case 3: return ref bullet4State;
            case 4: return ref bullet5State;
            default: return ref bullet6State;
        }
    }

    void Update()
    {
        // A single round goes into the first empty chamber the hammer will meet once the cylinder
        // is closed: the one at metakid, then each 60 below it, 60 wrapping to 360.
        if (metakplustrig && !metakplusSeen)
        {
            int id = metakid;
            for (int i = 0; i < bulletnumber; i++, id = id <= 60 ? 360 : id - 60)
            {
                if (Chamber(id) == 0)
                {
                    Chamber(id) = 1;
                    metakint++;
                    break;
                }
            }
        }
        metakplusSeen = metakplustrig;

        for (int id = 60; id <= 360; id += 60)
        {
            if (moontrig)
                Chamber(id) = 1;
            if (emptytrig)
                Chamber(id) = 0;
        }
    }
}
