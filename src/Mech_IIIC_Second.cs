/*
 * Opens a gate when four water checks are correct and two arrows show colours C then H and
 * directions R then L. The partial flags are rebuilt each frame. The gate is never closed here, so
 * it stays open once the full pattern has held for one frame.
 */
using UnityEngine;

public class Mech_IIIC_Second : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject checkcollider3;
    public GameObject checkcollider4;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject gate;

    /// <summary>
    /// These hold scratch results for the current frame only.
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
    private GateProp scriptGate;

    // Start is called before the first frame update
    void Start()
    {
        scriptCheckColl1 = checkcollider1.GetComponent<CheckWaterState>();
        scriptCheckColl2 = checkcollider2.GetComponent<CheckWaterState>();
        scriptCheckColl3 = checkcollider3.GetComponent<CheckWaterState>();
        scriptCheckColl4 = checkcollider4.GetComponent<CheckWaterState>();
        scriptArrow1 = arrow1.GetComponent<ArrowProperties>();
        scriptArrow2 = arrow2.GetComponent<ArrowProperties>();
        scriptGate = gate.GetComponent<GateProp>();

        colliderok = false;
        colorok = false;
        directionok = false;
    }

    // Update is called once per frame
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

        // Arrow 1 must be C and arrow 2 must be H, so swapping them fails.
        if (scriptArrow1.colornow == 'C' && scriptArrow2.colornow == 'H')
        {
            colorok = true;
        }
        else
        {
            colorok = false;
        }

        // The two directions mirror each other: arrow 1 must be R and arrow 2 must be L.
        if (scriptArrow1.direction == 'R' && scriptArrow2.direction == 'L')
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
