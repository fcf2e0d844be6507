/*
 * Opens the gate once the first platform's actualel is '2', the second's is '1', both water checks
 * report iscorrect, and the icy object is not icy. All of these are read in the same frame.
 */
using UnityEngine;

public class Mech_VIIB_Third : MonoBehaviour
{
    public GameObject plat1, plat2, coll1, coll2, icy, gate;
    private Platform_Prop scriptPlat1, scriptPlat2;
    private CheckWaterState scriptColl1, scriptColl2;
    private IcyObject_Prop scriptIcy;
    private GateProp scriptGate;
    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = plat1.GetComponent<Platform_Prop>();
        scriptPlat2 = plat2.GetComponent<Platform_Prop>();
        scriptColl1 = coll1.GetComponent<CheckWaterState>();
        scriptColl2 = coll2.GetComponent<CheckWaterState>();
        scriptIcy = icy.GetComponent<IcyObject_Prop>();
        scriptGate = gate.GetComponent<GateProp>();

    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.actualel == '2' && scriptPlat2.actualel == '1' && scriptColl2.iscorrect && scriptColl1.iscorrect && !scriptIcy.isicy)
        {
            // Nothing here sets gateactive back to false, so later changes do not close the gate.
            scriptGate.gateactive = true;
        }
    }
}
