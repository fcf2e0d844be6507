/*
 * Opens the gate and raises camera cue cam6trigger once both platforms are activated, the arrow's
 * colornow is 'C' and the icy object is not icy. The check runs every frame, and nothing here
 * clears the two flags, so they stay set even if a condition later fails.
 */
using UnityEngine;

public class Mech_IA_Third : MonoBehaviour
{
    public GameObject platformL;
    public GameObject platformR;
    public GameObject arrow;
    public GameObject gate;
    public GameObject icy;
    public GameObject cammanager;
    private Platform_Prop scriptPlatL;
    private Platform_Prop scriptPlatR;
    private ArrowProperties scriptArrow;
    private GateProp scriptGate;
    private IcyObject_Prop scriptIcy;
    private CinematicManager scriptCammanager;
    // Start is called before the first frame update
    void Start()
    {
      scriptPlatL = platformL.gameObject.GetComponent<Platform_Prop>();
      scriptPlatR = platformR.gameObject.GetComponent<Platform_Prop>();
      scriptArrow = arrow.gameObject.GetComponent<ArrowProperties>();
      scriptGate = gate.gameObject.GetComponent<GateProp>();
      scriptIcy = icy.gameObject.GetComponent<IcyObject_Prop>();
      scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    // Update is called once per frame
    void Update()
    {
      if(scriptPlatL.activated && scriptPlatR.activated && scriptArrow.colornow == 'C' && !scriptIcy.isicy)
      {
        scriptCammanager.cam6trigger = true;
        scriptGate.gateactive = true;
      }
    }
}
