/*
 * Opens the gate when all four colliders report iscorrect, the first arrow is 'C' pointing 'R' and
 * the second is 'H' pointing 'L'. The single platform being activated also opens it on its own.
 * All three flags are recomputed every frame, but the gate flag is never cleared here.
 */
using UnityEngine;

public class Mech_IIIB_Third : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject checkcollider3;
    public GameObject checkcollider4;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject gate;
    public GameObject plat;
    private bool colliderok;
    private bool colorok;
    private bool directionok;
    private CheckWaterState scriptCheckColl1;
    private CheckWaterState scriptCheckColl2;
    private CheckWaterState scriptCheckColl3;
    private CheckWaterState scriptCheckColl4;
    private ArrowProperties scriptArrow1;
    private ArrowProperties scriptArrow2;
    private Platform_Prop scriptPlat;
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
        scriptPlat = plat.GetComponent<Platform_Prop>();
        scriptGate = gate.GetComponent<GateProp>();
        colliderok = false;
        colorok = false;
        directionok = false;
    }

    // Update is called once per frame
    void Update()
    {
        // All four colliders must be correct on the same frame.
        if(scriptCheckColl1.iscorrect && scriptCheckColl2.iscorrect && scriptCheckColl3.iscorrect && scriptCheckColl4.iscorrect){
            colliderok = true;
        }
        else
        {
            colliderok = false;
        }
        if(scriptArrow1.colornow == 'C' && scriptArrow2.colornow == 'H'){
            colorok = true;
        }
        else
        {
            colorok = false;
        }
        if(scriptArrow1.direction == 'R' && scriptArrow2.direction == 'L'){
            directionok = true;
        }
        else
        {
            directionok = false;
        }
        // && binds before ||, so the platform alone is enough. For example, wrong arrows with the
        // platform activated still open the gate.
        if(colliderok && colorok && directionok || scriptPlat.activated){
            scriptGate.gateactive = true;
        }
    }
}
