/*
 * Replaces a water object when a Hot or Cold tagged collider enters its trigger: Hot spawns the
 * vapo prefab and Cold spawns the ice prefab, both at this object's position and rotation. The
 * hitting object is destroyed, and so is this object's parent, which removes the parent's whole
 * hierarchy along with this script.
 */
using UnityEngine;

public class WaterProperties : MonoBehaviour
{
    public GameObject vapo;
    public GameObject ice;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Hot")
        {
            Destroy(coll.gameObject);
            Instantiate(vapo, transform.position, transform.rotation);
            Destroy(transform.parent.gameObject);
            Debug.Log("Colpito dal calore -> vapo");
        }
        else if(coll.gameObject.tag == "Cold")
        {
            Destroy(coll.gameObject);
            Instantiate(ice, transform.position, transform.rotation);
            Destroy(transform.parent.gameObject);
            Debug.Log("Colpito dal calore -> ghiaccio");
        }
    }

}
