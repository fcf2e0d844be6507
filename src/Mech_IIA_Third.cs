/*
 * Checks three arrows every frame; each one passes when its colour and direction form one of two
 * allowed pairs. When all three pass, it raises cam2trigger and activates both parkour1 and the
 * stair. The public ok flags are recomputed each frame, but the activations are never cleared
 * here.
 */
using UnityEngine;

public class Mech_IIA_Third : MonoBehaviour
{
    public GameObject arrowT;
    public GameObject arrowM;
    public GameObject arrowB;
    public GameObject parkour1;
    public GameObject stair;
    public GameObject cammanager;
    public bool arrowTok;
    public bool arrowMok;
    public bool arrowBok;
    private ArrowProperties scriptArrowT;
    private ArrowProperties scriptArrowM;
    private ArrowProperties scriptArrowB;
    private MechanismProp scriptParkour1;
    private MechanismProp scriptStair;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptArrowT = arrowT.gameObject.GetComponent<ArrowProperties>();
        scriptArrowM = arrowM.gameObject.GetComponent<ArrowProperties>();
        scriptArrowB = arrowB.gameObject.GetComponent<ArrowProperties>();
        scriptParkour1 = parkour1.gameObject.GetComponent<MechanismProp>();
        scriptStair = stair.gameObject.GetComponent<MechanismProp>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this reads ('C' and 'R') or ('H' and 'L'). For example, the
        // top arrow at 'H' pointing 'L' passes.
        if(scriptArrowT.colornow == 'C' && scriptArrowT.direction == 'R' || scriptArrowT.colornow == 'H' && scriptArrowT.direction == 'L'){
            arrowTok = true;
        }
        else{
            arrowTok = false;
        }
        
        // The middle arrow uses the opposite pairing: ('C' and 'L') or ('H' and 'R').
        if(scriptArrowM.colornow == 'C' && scriptArrowM.direction == 'L' || scriptArrowM.colornow == 'H' && scriptArrowM.direction == 'R'){
            arrowMok = true;
        }
        else{
            arrowMok = false;
        }

        if(scriptArrowB.colornow == 'C' && scriptArrowB.direction == 'R' || scriptArrowB.colornow == 'H' && scriptArrowB.direction == 'L'){
            arrowBok = true;
        }
        else{
            arrowBok = false;
        }

        if(arrowMok && arrowBok && arrowTok){
            scriptCammanager.cam2trigger = true;
            scriptParkour1.active = true;
            scriptStair.active = true;
        }
    }
}
