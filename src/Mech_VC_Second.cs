/*
 * Activates the plane mechanism when four water checks are correct and four arrows show colours H,
 * C, C, H, with arrow 1 pointing R and arrow 3 pointing L. The partial flags are recomputed each
 * frame, but the plane is only ever switched on here.
 */
using UnityEngine;

public class Mech_VC_Second : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject checkcollider3;
    public GameObject checkcollider4;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
    public GameObject plane;

    /// <summary>
    /// These hold per-frame results; nothing outside Update reads them.
    /// </summary>
    private bool colliderok;
    private bool colorok;
    private bool directionok;
    
    private CheckWaterState scriptCheckColl1;
    private CheckWaterState scriptCheckColl2;
    private CheckWaterState scriptCheckColl3;
    private CheckWaterState scriptCheckColl4;
    private ArrowProperties scriptArrow1;
    private ArrowProperties scriptArrow2;
    private ArrowProperties scriptArrow3;
    private ArrowProperties scriptArrow4;
    private MechanismProp scriptPlane;

    void Start()
    {
        scriptCheckColl1 = checkcollider1.GetComponent<CheckWaterState>();
        scriptCheckColl2 = checkcollider2.GetComponent<CheckWaterState>();
        scriptCheckColl3 = checkcollider3.GetComponent<CheckWaterState>();
        scriptCheckColl4 = checkcollider4.GetComponent<CheckWaterState>();
        scriptArrow1 = arrow1.GetComponent<ArrowProperties>();
        scriptArrow2 = arrow2.GetComponent<ArrowProperties>();
        scriptArrow3 = arrow3.GetComponent<ArrowProperties>();
        scriptArrow4 = arrow4.GetComponent<ArrowProperties>();
        scriptPlane = plane.GetComponent<MechanismProp>();
        colliderok = false;
        colorok = false;
        directionok = false;
    }

    void Update()
    {
        if (scriptCheckColl1.iscorrect == true && scriptCheckColl2.iscorrect == true && scriptCheckColl3.iscorrect == true && scriptCheckColl4.iscorrect == true)
        {
            colliderok = true;
        }
        else
        {
            colliderok = false;
        }

        // This colour pattern is the reverse of the C, H, H, C pattern in Mech_IIB_Second.
        if (scriptArrow1.colornow == 'H' && scriptArrow2.colornow == 'C' && scriptArrow3.colornow == 'C' && scriptArrow4.colornow == 'H')
        {
            colorok = true;
        }
        else
        {
            colorok = false;
        }

        // Only arrows 1 and 3 are checked for direction. Arrows 2 and 4 may point either way.
        if (scriptArrow1.direction == 'R' && scriptArrow3.direction == 'L')
        {
            directionok = true;
        }
        else
        {
            directionok = false;
        }

        // Once set, scriptPlane.active stays true here even if a check later fails.
        if (colliderok == true && colorok == true && directionok == true)
        {
            scriptPlane.active = true;
        }
    }
}
