/*
 * Moves the box back and forth between target_L and target_R at speed units per second unless it
 * is frozen. Its fifth child is shown only while frozen, a Cold trigger freezes the box and a Hot
 * one unfreezes it.
 */
using UnityEngine;

public class WoodBoxProp : MonoBehaviour
{
    public Vector3 target_L;
    public Vector3 target_R;
    private Vector3 actualtarget;
    public float speed;
    public bool isfreeze;

    // Start is called before the first frame update
    void Start()
    {
        // The box heads to target_R first, from wherever it starts.
        actualtarget = target_R;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isfreeze)
        {
            transform.GetChild(4).gameObject.SetActive(false);
           transform.position = Vector3.MoveTowards(transform.position, actualtarget, speed * (Time.deltaTime));
        }
        else if (isfreeze)
        {
            transform.GetChild(4).gameObject.SetActive(true);
        }


        // MoveTowards lands exactly on the target, so this equality test switches direction on
        // arrival.
        if (transform.position == target_L)
        {
            actualtarget = target_R;
            Debug.Log("MOVIMENTO_DESTRA");
        }
        else if (transform.position == target_R)
        {
            actualtarget = target_L;
            Debug.Log("MOVIMENTO_SINISTRA");
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Hot")
        {
            isfreeze = false;
        }
        else if (other.gameObject.tag == "Cold")
        {
            isfreeze = true;
        }

    }
}
