/*
 * Opens a gate once three conditions have each been met: both water colliders report correct, and
 * each arrow is in an accepted pair of direction and color. Each condition latches the first time
 * it is true and is never cleared, so they can be met at different times. The gate is only ever
 * switched on.
 */
using UnityEngine;

public class Mech_IIB_First : MonoBehaviour
{
    public GameObject collider1;
    public GameObject collider2;
    public GameObject arrowup;
    public GameObject arrowdown;
    public GameObject gate;

    private bool collok;
    private bool arrowdownok;
    private bool arrowupok;
    private ArrowProperties scriptArrowup;
    private ArrowProperties scriptArrowdown;
    private CheckWaterState scriptColl1;
    private CheckWaterState scriptColl2;
    private GateProp scriptGate;

    // Start is called before the first frame update
    void Start()
    {
        scriptArrowup = arrowup.GetComponent<ArrowProperties>();
        scriptArrowdown = arrowdown.GetComponent<ArrowProperties>();
        scriptColl1 = collider1.GetComponent<CheckWaterState>();
        scriptColl2 = collider2.GetComponent<CheckWaterState>();
        scriptGate = gate.GetComponent<GateProp>();
        
        collok = false;
        arrowupok = false;
        arrowdownok = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptColl1.iscorrect && scriptColl2.iscorrect)
        {
            collok = true;
        }
        // The upper arrow accepts R with 'C' or L with 'H'; the lower arrow below accepts the
        // mirrored pairs, L with 'C' or R with 'H'.
        if((scriptArrowup.direction == 'R' && scriptArrowup.colornow =='C') || (scriptArrowup.direction == 'L' && scriptArrowup.colornow == 'H'))
        {
            arrowupok = true;
        }      
        if((scriptArrowdown.direction == 'L' && scriptArrowdown.colornow == 'C') || (scriptArrowdown.direction == 'R' && scriptArrowdown.colornow == 'H'))
        {
            arrowdownok = true;
        }

        // All three latches must be set, so the gate can open on a frame when the arrows no longer
        // match.
        if(arrowdownok && arrowupok && collok)
        {
            scriptGate.gateactive = true;
        }
    }
}
