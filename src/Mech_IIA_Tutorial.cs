/*
 * Raises the stair mechanism and the camera manager's cam2trigger once both arrows and both water
 * checks are right.
 */
using UnityEngine;

public class Mech_IIA_Tutorial : MonoBehaviour
{
    public GameObject arrowNR, arrowR, collider1, collider2, stair, cammanager;

    private ArrowProperties scriptArrowNR, scriptArrowR;
    private CheckWaterState scriptColl1, scriptColl2;
    private MechanismProp scriptStair;
    private CinematicManager scriptCammanager;
    private bool arrowRok, arrowNRok;
    // Start is called before the first frame update
    void Start()
    {
        scriptArrowNR = arrowNR.GetComponent<ArrowProperties>();
        scriptArrowR = arrowR.GetComponent<ArrowProperties>();

        scriptColl1 = collider1.GetComponent<CheckWaterState>();
        scriptColl2 = collider2.GetComponent<CheckWaterState>();

        scriptStair = stair.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();

        arrowNRok = false;
        arrowRok = false;
    }

    // Update is called once per frame
    void Update()
    {
        //riconoscimento frecce
        if((scriptArrowR.colornow == 'H' && scriptArrowR.direction == 'L') ||(scriptArrowR.colornow=='C' && scriptArrowR.direction == 'R'))
        {
            // The arrow flags only latch true and are never cleared, so an arrow that meets its
            // condition once still counts after it is changed; the water checks, in contrast, are
            // read live each frame.
            arrowRok = true;
        }

        if(scriptArrowNR.colornow == 'H')
        {
            arrowNRok = true;
        }


        // Once this holds, the stair and trigger are set again every frame; nothing here sets them
        // back.
        if(arrowRok && arrowNRok && scriptColl1.iscorrect && scriptColl2.iscorrect)
        {
            scriptStair.active = true;
            scriptCammanager.cam2trigger = true;
        }

    }
}
