/*
 * Activates the bridge and sets cam3trigger once the upper platform's actualel is '2' and the
 * lower one's is '1'. It also marks the camera manager as running in tutorial mode.
 */
using UnityEngine;

public class Mech_IIIA_Tutorial : MonoBehaviour
{
    public GameObject platUpCold, platDownHot, bridge, cammanager;

    private Platform_Prop scriptPlatUp, scriptPlatDown;
    private MechanismProp scriptBridge;

    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlatDown = platDownHot.GetComponent<Platform_Prop>();
        scriptPlatUp = platUpCold.GetComponent<Platform_Prop>();
        scriptBridge = bridge.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();

        // Set once here; nothing in this class clears it.
        scriptCammanager.istutorial = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlatUp.actualel=='2' && scriptPlatDown.actualel=='1')
        {
            scriptBridge.active = true;
            scriptCammanager.cam3trigger=true;
        }
    }
}
