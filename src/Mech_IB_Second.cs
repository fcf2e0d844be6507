/*
 * Activates the curve bridge once both water checks are correct and the platforms hold elements
 * '1' and '2'. The bridge is never deactivated here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Mech_IB_Second : MonoBehaviour
{
    public GameObject checkcollider1;
    public GameObject checkcollider2;
    public GameObject platform1;
    public GameObject platform2;
    public GameObject bridge;

    private CheckWaterState scriptCheckColl1;
    private CheckWaterState scriptCheckColl2;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private CurveBridgeProp scriptBridge;

    void Start()
    {
        scriptCheckColl1 = checkcollider1.GetComponent<CheckWaterState>();
        scriptCheckColl2 = checkcollider2.GetComponent<CheckWaterState>();
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptBridge = bridge.GetComponent<CurveBridgeProp>();        
    }

    void Update()
    {
        // Order matters: '2' on platform 1 with '1' on platform 2 does not match.
        if (scriptCheckColl1.iscorrect == true && scriptCheckColl2.iscorrect == true && scriptPlat1.actualel == '1' && scriptPlat2.actualel == '2')
        {
            scriptBridge.active = true;
        }
    }
}
