/*
 * Opens the gate when four water checks, four arrow colours and two arrow directions all match a
 * fixed pattern and the icy object is not icy. colliderok, colorok and directionok are recomputed
 * from live values every frame rather than latched, but the gate itself is only ever set true.
 */
using UnityEngine;

public class Mech_VIIA_Third : MonoBehaviour
{
    public GameObject checkcollider1, checkcollider2, checkcollider3, checkcollider4, arrow1, arrow2, arrow3, arrow4, icy, gate;

    private bool colliderok, colorok, directionok; 
    private CheckWaterState scriptCheckColl1, scriptCheckColl2, scriptCheckColl3, scriptCheckColl4;
    private ArrowProperties scriptArrow1, scriptArrow2, scriptArrow3, scriptArrow4;
    private IcyObject_Prop scriptIcy;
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
        scriptArrow3 = arrow3.GetComponent<ArrowProperties>();
        scriptArrow4 = arrow4.GetComponent<ArrowProperties>();

        scriptIcy = icy.GetComponent<IcyObject_Prop>();
        scriptGate = gate.GetComponent<GateProp>();

        colliderok = false;
        colorok = false;
        directionok = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptCheckColl1.iscorrect && scriptCheckColl2.iscorrect && scriptCheckColl3.iscorrect && scriptCheckColl4.iscorrect)
        {
            colliderok = true;
        }
        else
        {
            colliderok = false;
        }

        if(scriptArrow1.colornow == 'H' && scriptArrow2.colornow == 'C' && scriptArrow3.colornow == 'C' && scriptArrow4.colornow == 'H')
        {
            colorok = true;
        }
        else
        {
            colorok = false;
        }

        // Only arrows 2 and 4 have a direction requirement; the directions of arrows 1 and 3 are
        // never read.
        if(scriptArrow2.direction == 'L' && scriptArrow4.direction == 'R')
        {
            directionok = true;
        }
        else{
            directionok = false;
        }


        // All three results come from this same frame, so every part of the puzzle must be correct
        // at once; a part that was right earlier but is wrong now does not count.
        if(colliderok && colorok && directionok && !scriptIcy.isicy)
        {
            scriptGate.gateactive = true;
        }

        
    }
}
