/*
 * Every frame, compares the current color of two arrows with the targets 'C' and 'H'. While both
 * match, both mechanisms run and the stair cutscene is requested; any mismatch stops the
 * mechanisms again.
 */
using UnityEngine;

public class Mech_IIA_First : MonoBehaviour
{
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject mechanism1;
    public GameObject mechanism2;
    public GameObject cammanager;
    
    private ArrowProperties scriptArrow1;
    private ArrowProperties scriptArrow2;
    private MechanismProp scriptMech1;
    private MechanismProp scriptMech2;
    private CinematicManager scriptCammanager;

    private char arrowcol1;
    private char arrowcol2;

    // Start is called before the first frame update
    void Start()
    {
        scriptArrow1 = arrow1.GetComponent<ArrowProperties>();
        scriptArrow2 = arrow2.GetComponent<ArrowProperties>();
        scriptMech1 = mechanism1.GetComponent<MechanismProp>();
        scriptMech2 = mechanism2.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();

        arrowcol1 = 'C';
        arrowcol2 = 'H';
        // The mechanisms stay off until the first frame that matches.
        scriptMech1.active = false;
        scriptMech2.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptArrow1.colornow == arrowcol1 && scriptArrow2.colornow == arrowcol2)
        {
            // Set on every matching frame; CinematicManager plays the cutscene only once because
            // of cam2isdone.
            scriptCammanager.cam2trigger = true;
            scriptMech1.active = true;
            scriptMech2.active = true;
        }
        else
        {
            scriptMech1.active = false;
            scriptMech2.active = false;
        }
    }
}
