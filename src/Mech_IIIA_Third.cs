/*
 * When the collider reports the right water state, it swaps the normal water for the bucket water
 * at the same spot and glides it to ventcollpos. Once the vent is active, it raises the water to
 * upbuckpos and sets ready. Both platforms being activated opens the gate, independent of the
 * water.
 */
using UnityEngine;

public class Mech_IIIA_Third : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject gate;
    public GameObject coll;
    public GameObject normalWat;
    public GameObject bucketWat;
    public GameObject vent;
    public Vector3 ventcollpos;
    public Vector3 upbuckpos;
    public bool notinpos;
    public bool ready;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private GateProp scriptGate;
    private CheckWaterState scriptColl;
    private Vent_Prop scriptVent;
    // Start is called before the first frame update
    void Start()
    {
      scriptPlat1 = platform1.gameObject.GetComponent<Platform_Prop>();
      scriptPlat2 = platform2.gameObject.GetComponent<Platform_Prop>();
      scriptGate = gate.gameObject.GetComponent<GateProp>();
      scriptColl = coll.gameObject.GetComponent<CheckWaterState>();
      scriptVent = vent.gameObject.GetComponent<Vent_Prop>();
      // The bucket water starts hidden; its renderer being enabled later is what marks that the
      // swap has happened.
      bucketWat.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
      if(scriptColl.iscorrect)
      {
        bucketWat.transform.position = normalWat.transform.position;
        bucketWat.GetComponent<Renderer>().enabled = true;
        normalWat.gameObject.SetActive(false);
        notinpos = true;
        // iscorrect is cleared at once, so the swap runs only on frames where the collider has
        // just reported it.
        scriptColl.iscorrect = false;
      }
      if(notinpos)
      {
        // The move is per frame, not per second; for example, a gap of 1 unit takes 20 frames at
        // 0.05.
        bucketWat.transform.position = Vector3.MoveTowards(bucketWat.transform.position , ventcollpos , 0.05f);
        // Exact equality works because MoveTowards returns the target itself once the remaining
        // distance is within one step.
        if(bucketWat.transform.position == ventcollpos)
        {
          notinpos = false;
        }
      }
      // The upward move at 0.01 units a frame waits until the water is shown and its first move
      // has finished, and stops once ready is set.
      if(scriptVent.isactive && !notinpos && !ready && bucketWat.GetComponent<Renderer>().enabled)
      {
        bucketWat.transform.position = Vector3.MoveTowards(bucketWat.transform.position , upbuckpos , 0.01f);
        if(bucketWat.transform.position == upbuckpos)
        {
          ready = true;
        }
      }
      if(scriptPlat1.activated && scriptPlat2.activated)
      {
        scriptGate.gateactive = true;
      }
    }
}
