/*
 * Opens the gate and hides the ice gate once the platform is activated and the ice gate is no
 * longer icy.
 */
using UnityEngine;

public class Mech_IA_Second : MonoBehaviour
{
    public GameObject platform;
    public GameObject icegate;
    public GameObject gate;

    private Platform_Prop scriptPlat;
    private GateProp scriptGate;
    private IcyObject_Prop scriptIcegate;
    
    void Start()
    {
        scriptPlat = platform.GetComponent<Platform_Prop>();
        scriptIcegate = icegate.GetComponent<IcyObject_Prop>();
        scriptGate = gate.GetComponent<GateProp>();
    }

    void Update()
    {
        // The gate is never closed here.
        if (scriptPlat.activated == true && scriptIcegate.isicy == false)
        {
            scriptGate.gateactive = true;
            icegate.SetActive(false);
        }
    }
}
