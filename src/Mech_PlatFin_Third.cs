/*
 * Once both CondizProp objects report iscold, it raises cam3trigger and activates the mechanism.
 * The check runs every frame, and neither flag is cleared here, so a later change in either object
 * does not undo it.
 */
using UnityEngine;

public class Mech_PlatFin_Third : MonoBehaviour
{
    public GameObject cond1;
    public GameObject cond2;
    public GameObject mechanism;
    public GameObject cammanager;
    private CondizProp scriptCond1;
    private CondizProp scriptCond2;
    private MechanismProp scriptMech;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptMech = mechanism.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        scriptCond1 = cond1.GetComponent<CondizProp>();
        scriptCond2 = cond2.GetComponent<CondizProp>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptCond1.iscold && scriptCond2.iscold)
        {
            scriptCammanager.cam3trigger = true;
            scriptMech.active = true;
        }
    }
}
