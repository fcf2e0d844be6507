/*
 * Gives a bucket a Rigidbody mass of 1 when empty and 12 when full, set at start and reapplied
 * every frame from isEmpty. A Hot tagged trigger entry empties it and a Cold one fills it, and
 * either one destroys the entering object.
 */
using UnityEngine;

public class BucketProp : MonoBehaviour
{
    public bool isEmpty;

    // Start is called before the first frame update
    void Start()
    {
        if (isEmpty)
        {
            gameObject.GetComponent<Rigidbody>().mass = 1;
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().mass = 12;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isEmpty)
        {
            gameObject.GetComponent<Rigidbody>().mass = 1;
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().mass = 12;
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Hot")
        {
            Destroy(coll.gameObject);
            isEmpty = true;
        }else if(coll.gameObject.tag == "Cold")
        {
            Destroy(coll.gameObject);
            isEmpty = false;
        }
    }
}
