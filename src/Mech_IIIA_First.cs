/*
 * Opens the gate when all three platforms report activated in the same frame; gateactive is only
 * ever set here, so the gate stays requested even after a platform is released.
 */
using UnityEngine;

public class Mech_IIIA_First : MonoBehaviour
{
    public GameObject platformP1;
    public GameObject platformP2;
    public GameObject platformOb;
    public GameObject gate;

    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Platform_Prop scriptPlat3;
    private GateProp scriptGate;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platformP1.GetComponent<Platform_Prop>();
        scriptPlat2 = platformP2.GetComponent<Platform_Prop>();
        scriptPlat3 = platformOb.GetComponent<Platform_Prop>();
        scriptGate = gate.GetComponent<GateProp>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.activated && scriptPlat2.activated && scriptPlat3.activated)
        {
            scriptGate.gateactive = true;
        }
    }
}
