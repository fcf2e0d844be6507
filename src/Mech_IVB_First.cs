using UnityEngine;

/// <summary>
/// Activates the plan when platform 1 reports '1' and platform 2 reports '2'. It is never
/// deactivated here.
/// </summary>
public class Mech_IVB_First : MonoBehaviour
{
    public GameObject platPlayer1;
    public GameObject platPlayer2;
    public GameObject plan;

    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private MechanismProp scriptPlan;
    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platPlayer1.GetComponent<Platform_Prop>();
        scriptPlat2 = platPlayer2.GetComponent<Platform_Prop>();
        scriptPlan = plan.GetComponent<MechanismProp>();
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.actualel == '1' && scriptPlat2.actualel == '2')
        {
            scriptPlan.active = true;
        }
    }
}
