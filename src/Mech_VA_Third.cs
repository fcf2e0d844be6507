/*
 * Keeps the parkour active only while the arrow's colornow is 'H' and both the left and right
 * colliders report iscorrect. The flag is rewritten every frame, so failing any one of the three
 * conditions turns it off at once.
 */
using UnityEngine;

public class Mech_VA_Third : MonoBehaviour
{
    public GameObject arrow;
    public GameObject collL;
    public GameObject collR;
    public GameObject parkour;
    private ArrowProperties scriptArrow;
    private CheckWaterState scriptCollL;
    private CheckWaterState scriptCollR;
    private MechanismProp scriptPark;
    
    // Start is called before the first frame update
    void Start()
    {
      scriptArrow = arrow.gameObject.GetComponent<ArrowProperties>();
      scriptCollL = collL.gameObject.GetComponent<CheckWaterState>();
      scriptCollR = collR.gameObject.GetComponent<CheckWaterState>();
      scriptPark = parkour.gameObject.GetComponent<MechanismProp>();
    }

    // Update is called once per frame
    void Update()
    {
      if(scriptArrow.colornow == 'H' && scriptCollL.iscorrect && scriptCollR.iscorrect)
      {
        scriptPark.active = true;
      }
      else
      {
        scriptPark.active = false;
      }
    }
}
