/*
 * Opens the gate and sets cam5trigger while the platform is activated and the icy object is not
 * icy. Both are read live every frame, but the gate and trigger are only ever set true here, so
 * the gate stays open once opened.
 */
using UnityEngine;

public class Mech_IVA_Tutorial : MonoBehaviour
{
    public GameObject plat1, icy, gate, cammanager;
    private Platform_Prop scriptPlat;
    private IcyObject_Prop scriptIcy;
    private GateProp scriptGate;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat = plat1.GetComponent<Platform_Prop>();
        scriptIcy = icy.GetComponent<IcyObject_Prop>();
        scriptGate = gate.GetComponent<GateProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat.activated && !scriptIcy.isicy)
        {
            scriptGate.gateactive = true;
            scriptCammanager.cam5trigger = true;
        }
    }
}
