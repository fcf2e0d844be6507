using UnityEngine;

public class IceProperties : MonoBehaviour
{
    public GameObject water;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hot swaps this ice for a water prefab at the same pose and destroys the parent, so the ice
    /// must sit on a child of the object to remove. Cold shots are simply absorbed.
    /// </summary>
    private void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "Hot")
        {
            Destroy(coll.gameObject);
            Instantiate(water, transform.position, transform.rotation);
            Destroy(transform.parent.gameObject);
            Debug.Log("Colpito dal calore -> acqua");
        }
        else if(coll.gameObject.tag == "Cold")
        {
            Destroy(coll.gameObject);
        }
    }
}
