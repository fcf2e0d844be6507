/*
 * Opens the gate and raises cam6trigger when the arrow's colornow is 'H' and both the left and
 * right platforms are activated.
 */
using UnityEngine;

public class Mech_VA_Tutorial : MonoBehaviour
{
    public GameObject arrow, platL, platR, gate, cammanager;

    private ArrowProperties scriptArrow;
    private Platform_Prop scriptPlatL, scriptPlatR;
    private GateProp scriptGate;
    private CinematicManager scriptCammanager;
    // Start is called before the first frame update
    void Start()
    {
        scriptArrow = arrow.GetComponent<ArrowProperties>();
        scriptPlatL = platL.GetComponent<Platform_Prop>();
        scriptPlatR = platR.GetComponent<Platform_Prop>();
        scriptGate = gate.GetComponent<GateProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The check repeats every frame but only sets values to true, so once it is met, later
        // changes to the arrow or platforms do not close the gate.
        if(scriptArrow.colornow == 'H' && scriptPlatL.activated && scriptPlatR.activated)
        {
            scriptGate.gateactive = true;
            scriptCammanager.cam6trigger = true;
        }
    }
}
