/*
 * When all three glass boxes are active, triggers the third cinematic camera and activates the
 * mechanism.
 */
using UnityEngine;

public class Mech_PlatFin_Second : MonoBehaviour
{
    public GameObject mechanism;
    public GameObject glassbox1;
    public GameObject glassbox2;
    public GameObject glassbox3;
    public GameObject cammanager;

    private GlassBox_Prop scriptGlassbox1;
    private GlassBox_Prop scriptGlassbox2;
    private GlassBox_Prop scriptGlassbox3;
    private CinematicManager scriptCammanager;
    private MechanismProp scriptMech;

    void Start()
    {
        scriptGlassbox1 = glassbox1.GetComponent<GlassBox_Prop>();
        scriptGlassbox2 = glassbox2.GetComponent<GlassBox_Prop>();
        scriptGlassbox3 = glassbox3.GetComponent<GlassBox_Prop>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        scriptMech = mechanism.GetComponent<MechanismProp>();
    }

    void Update()
    {
        // Quiz scripts such as Mech_IIIBQ_Second and Mech_VIAQ_Second set the glass boxes active.
        // Nothing here clears either flag.
        if (scriptGlassbox1.isactive == true && scriptGlassbox2.isactive == true && scriptGlassbox3.isactive == true)
        {
            scriptCammanager.cam3trigger = true;
            scriptMech.active = true;
        }
    }
}
