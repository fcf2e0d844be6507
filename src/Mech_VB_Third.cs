/*
 * Activates the parkour and raises cam5trigger when three checks pass on the same frame. All four
 * colliders must report iscorrect, and the four arrows must show colours 'C', 'H', 'H', 'C' in
 * order. Arrow 1 must point 'R' and arrow 3 must point 'L'. The flags are recomputed every frame,
 * but once set, the parkour and the camera cue are never cleared here.
 */
using UnityEngine;

public class Mech_VB_Third : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject checkcollider3;
    public GameObject checkcollider4;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
    public GameObject parkour;
    public GameObject cammanager;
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
    private MechanismProp scriptPark;
    private CinematicManager scriptCammanager;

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
        scriptPark = parkour.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        colliderok = false;
        colorok = false;
        directionok = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptCheckColl1.iscorrect && scriptCheckColl2.iscorrect && scriptCheckColl3.iscorrect && scriptCheckColl4.iscorrect){
            colliderok = true;
        }
        else
        {
            colliderok = false;
        }
        // Colours are matched by position: arrows 1 and 4 must be 'C', and arrows 2 and 3 must be
        // 'H'.
        if(scriptArrow1.colornow == 'C' && scriptArrow2.colornow == 'H' && scriptArrow3.colornow == 'H' && scriptArrow4.colornow == 'C'){
            colorok = true;
        }
        else
        {
            colorok = false;
        }
        // Only arrows 1 and 3 have their direction checked; arrows 2 and 4 may point either way.
        if(scriptArrow1.direction == 'R' && scriptArrow3.direction == 'L'){
            directionok = true;
        }
        else
        {
            directionok = false;
        }
        // Unlike Mech_VA_Third, a later mismatch does not switch the parkour off.
        if(colliderok && colorok && directionok){
            scriptCammanager.cam5trigger = true;
            scriptPark.active = true;
        }
    }
}
