/*
 * Once all three platforms are activated, triggers the second cinematic camera and activates the
 * parkour mechanism.
 */
using UnityEngine;

public class Mech_IIA_Second : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject platform3;
    public GameObject parkour;
    public GameObject cammanager;

    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Platform_Prop scriptPlat3;
    private MechanismProp scriptParkour;
    private CinematicManager scriptCammanager;

    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptPlat3 = platform3.GetComponent<Platform_Prop>();
        scriptParkour = parkour.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    void Update()
    {
        // Both flags are only ever set to true here, so leaving a platform later does not undo
        // them.
        if (scriptPlat1.activated == true && scriptPlat2.activated == true && scriptPlat3.activated == true)
        {
            scriptCammanager.cam2trigger = true;
            scriptParkour.active = true;
        }
    }
}
