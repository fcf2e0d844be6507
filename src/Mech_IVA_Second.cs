/*
 * Opens the gate once the arrow shows colour H and the water check is correct. It is never closed
 * here, so losing either condition later leaves it open.
 */
using UnityEngine;

public class Mech_IVA_Second : MonoBehaviour
{
    public GameObject checkcollider;
    public GameObject arrow;
    public GameObject gate;

    private CheckWaterState scriptCheckColl;
    private ArrowProperties scriptArrow;
    private GateProp scriptGate;

    void Start()
    {
        scriptArrow = arrow.GetComponent<ArrowProperties>();
        scriptCheckColl = checkcollider.GetComponent<CheckWaterState>();
        scriptGate = gate.GetComponent<GateProp>();
    }

    void Update()
    {
        if (scriptArrow.colornow == 'H' && scriptCheckColl.iscorrect == true)
        {
            scriptGate.gateactive = true;
        }
    }
}
