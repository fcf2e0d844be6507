using UnityEngine;

/// <summary>
/// A vapour cloud that bobs its parent up and down. Cold turns it into water; hot shots are
/// absorbed.
/// </summary>
public class VapoProperties : MonoBehaviour
{
    public GameObject water;
    // velocita' del moto
    public float speed = 0.5f;
    // scostamento dal valore iniziale 
    private float step = 0.05f;
    /// <summary>
    /// floating swings between -10 and 10 at 0.05 per frame, so a full swing takes about 400 frames
    /// and depends on frame rate.
    /// </summary>
    private float minfloating = -10f;
    private float maxfloating = 10f;

    private float floating;
    private int direction;

    // Start is called before the first frame update
    void Start()
    {
        direction = 1;
        floating = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // smusso il mio oggetto su e giu'
        floating += step * direction;
        if (floating >= maxfloating)
        {
            direction = -1;
        }
        else if (floating <= minfloating)
        {
            direction = 1;
        }
        // The translation is proportional to floating itself, so the parent speeds up near the
        // extremes and changes direction as the sign of floating flips.
        transform.parent.Translate(0, floating * Time.deltaTime * speed, 0);
    }


    private void OnTriggerEnter(Collider coll)
    {
        // colpito dal freddo
        if(coll.gameObject.tag == "Cold")
        {
            Destroy(coll.gameObject);
            Instantiate(water, transform.position, transform.rotation);
            Destroy(transform.parent.gameObject);
            Debug.Log("Colpito dal freddo -> acqua");
        }
        else if (coll.gameObject.tag == "Hot")
        {
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "Player1" || coll.gameObject.tag == "Player2") {

            coll.gameObject.GetComponent<Rigidbody>().AddRelativeForce(0, 0, -5, ForceMode.Impulse);
        }
    }
}
