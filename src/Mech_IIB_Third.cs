/*
 * Keeps the parkour active only while at least one of the two platforms is activated. The flag is
 * rewritten every frame, so it switches off as soon as both platforms are released.
 */
using UnityEngine;

public class Mech_IIB_Third : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject parkour;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private MechanismProp scriptParkour;
    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptParkour = parkour.GetComponent<MechanismProp>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.activated || scriptPlat2.activated)
        {
            scriptParkour.active = true;
        }
        else
        {
            scriptParkour.active = false;
        }
    }
}
