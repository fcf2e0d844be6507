/*
 * Copies the platform's state onto the parkour mechanism every frame. Unlike the other mechanisms,
 * it switches off again once the platform is no longer activated.
 */
using UnityEngine;

public class Mech_VA_Second : MonoBehaviour
{
    public GameObject platform;
    public GameObject parkour;

    private Platform_Prop scriptPlat;
    private MechanismProp scriptParkour;
    
    void Start()
    {
        scriptPlat = platform.GetComponent<Platform_Prop>();
        scriptParkour = parkour.GetComponent<MechanismProp>();
    }

    void Update()
    {
        if (scriptPlat.activated == true)
        {
            scriptParkour.active = true;
        }
        else
        {
            scriptParkour.active = false;
        }
    }
}
