/*
 * Switches a balloon between inflated and deflated when a Hot or Cold tagged collider enters its
 * trigger, and each frame drives its Rigidbody, animator flags and position from that state. The
 * trigger handler only flips isSwallen, plays a sound, clears the constraints and destroys the
 * hitting object. Update then moves the balloon 2 units per second toward target when inflated, or
 * toward targetnotswallen when deflated, and freezes it on arrival.
 */
using UnityEngine;

public class BalloonProp : MonoBehaviour
{
    private Animator anim;
    public bool isSwallen;
    public GameObject target;
    public GameObject targetnotswallen;
    public AudioSource gonfiaggio;
    public AudioSource sgonfiamento;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // With gravity off and zero drag the balloon hangs where MoveTowards puts it; the deflated
        // branch restores gravity and sets drag to 10.
        if (isSwallen)
        {
            GetComponent<Rigidbody>().useGravity = false;
            anim.SetBool("sgonfiato", false);
            anim.SetBool("gonfiato", true);
            GetComponent<Rigidbody>().drag = 0f;
            // mi sposto verso il target
            float step = 2 * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
            // Exact equality works because MoveTowards returns the target itself once the
            // remaining distance is within step.
            if(transform.position == target.transform.position)
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            }
        }
        else
        {
            GetComponent<Rigidbody>().useGravity = true;
            anim.SetBool("gonfiato", false);
            anim.SetBool("sgonfiato", true);
            GetComponent<Rigidbody>().drag = 10f;
            transform.position = Vector3.MoveTowards(transform.position, targetnotswallen.transform.position, 2f * Time.deltaTime);
            // mi sposto verso il target
            if (transform.position == targetnotswallen.transform.position)
            {
                // Position and rotation both end up frozen.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
                GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotation;
            }
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Hot")
        {
            gonfiaggio.Play();
            isSwallen = true;
            // Clearing the freeze left from the last arrival lets physics act on the body again
            // while it heads for the other target.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Destroy(coll.gameObject);
        }else if(coll.gameObject.tag == "Cold")
        {
            sgonfiamento.Play();
            isSwallen = false;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Destroy(coll.gameObject);
        }
    }
   
}
