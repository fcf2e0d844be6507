/*
 * Opens a gate when four water checks are correct and four arrows show a set pattern of colours
 * and directions. The three partial flags are recomputed every frame. The gate is only ever set
 * open, so it stays open after the pattern breaks.
 */
using UnityEngine;

public class Mech_IIB_Second : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject checkcollider3;
    public GameObject checkcollider4;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
    public GameObject gate;

    /// <summary>
    /// These hold per-frame results that matter only within one Update call.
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
    private GateProp scriptGate;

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
        scriptGate = gate.GetComponent<GateProp>();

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

        // The required colours for arrows 1 to 4 are C, H, H, C.
        if (scriptArrow1.colornow == 'C' && scriptArrow2.colornow == 'H' && scriptArrow3.colornow == 'H' && scriptArrow4.colornow == 'C')
        {
            colorok = true;
        }
        else
        {
            colorok = false;
        }

        // Only arrows 3 and 4 are checked for direction, needing L and R. Arrows 1 and 2 may point
        // either way.
        if (scriptArrow3.direction == 'L' && scriptArrow4.direction == 'R')
        {
            directionok = true;
        }
        else
        {
            directionok = false;
        }

        // All three checks must hold in the same frame.
        if (colliderok == true && colorok == true && directionok == true)
        {
            scriptGate.gateactive = true;
        }
    }
}
