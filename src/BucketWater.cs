/*
 * Switches an object between two states: a falling one with gravity and the "isWater" animator
 * flag, and a floating one with "isCloud". The switch happens when the object's trigger meets an
 * object tagged "Hot" or "Cold", and that object is destroyed. Each switch sets one flag true and
 * the other false, so a Hot contact only works from the water state and a Cold contact only from
 * the floating state.
 */
using UnityEngine;

public class BucketWater : MonoBehaviour
{
    public bool iswater, isvapo;
    public Vector3 endpoint;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // When both flags are set in the inspector, the water branch wins and clears isvapo; when
        // neither is set, both trigger cases are ignored.
        if(iswater){
            GetComponent<Rigidbody>().useGravity = true;
            anim.SetBool ("isWater", true);
            isvapo = false;
        } else if(isvapo){
            GetComponent<Rigidbody>().useGravity=false;
            // MoveTowards with a 0.5 step moves the object at most half a unit toward endpoint,
            // once, not over several frames.
            transform.position = Vector3.MoveTowards(transform.position, endpoint, 0.5f);
            anim.SetBool ("isCloud", true);
            iswater = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider coll) { 
        if(coll.gameObject.transform.tag == "Hot" && iswater)
        {
            Destroy(coll.gameObject);
            isvapo=true;

            GetComponent<Rigidbody>().useGravity=false;
            transform.position = Vector3.MoveTowards(transform.position, endpoint, 0.5f);

            anim.SetBool ("isCloud", true);
            anim.SetBool ("isWater", false);

            iswater=false;
        } 
        else if(coll.gameObject.transform.tag == "Cold" && isvapo)
        {
            Destroy(coll.gameObject);
            iswater=true;
            GetComponent<Rigidbody>().useGravity=true;

            anim.SetBool ("isWater", true);
            anim.SetBool ("isCloud", false);

            isvapo=false;
        }
    }
}
