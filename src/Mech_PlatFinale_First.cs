/*
 * When both levers report isOff in the same frame, starts the mechanism and requests the
 * CinematicManager's platform cutscene. Neither flag is cleared here, and the cutscene plays only
 * once because of its isdone flag.
 */
using UnityEngine;
public class Mech_PlatFinale_First : MonoBehaviour
{
    public GameObject lever1;
    public GameObject lever2;
    public GameObject mechanism;
    public GameObject cammanager;
    
    private LeverProp scriptLev1;
    private LeverProp scriptLev2;
    private MechanismProp scriptMech;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptLev1 = lever1.GetComponent<LeverProp>();
        scriptLev2 = lever2.GetComponent<LeverProp>();
        scriptMech = mechanism.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptLev1.isOff && scriptLev2.isOff)
        {
            scriptCammanager.cam3trigger = true;
            scriptMech.active = true;
        }
    }
}
