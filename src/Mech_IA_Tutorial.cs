/*
 * Once both platforms report activated, sets the block's MechanismProp active and, on that first
 * frame only, raises the Info_Manager panel flag.
 */
using UnityEngine;

public class Mech_IA_Tutorial : MonoBehaviour
{
    public GameObject infomanager, plat1, plat2, block;
    private Platform_Prop scriptPlat1, scriptPlat2;
    private MechanismProp scriptBlock;
    private Info_Manager scriptInfo;
    private bool infonotreadyet;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = plat1.GetComponent<Platform_Prop>();
        scriptPlat2 = plat2.GetComponent<Platform_Prop>();
        scriptBlock = block.GetComponent<MechanismProp>();
        scriptInfo = infomanager.GetComponent<Info_Manager>();

        infonotreadyet = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.activated && scriptPlat2.activated)
        {
            scriptBlock.active = true;
            // infonotreadyet makes the panel open only once; without it the panel would be forced
            // back on every frame the platforms stay activated.
            if(infonotreadyet)
            {
                scriptInfo.infoactive = true;
                infonotreadyet = false;
            }
        }
    }
}
