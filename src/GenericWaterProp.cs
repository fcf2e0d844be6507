/*
 * Models a water prop that moves between ice, water and cloud: Hot turns ice into water and water
 * into cloud, Cold turns cloud into water and water into ice. Each state has its own collider on a
 * fixed child (0 for water, 1 for ice, 2 for cloud) plus its own gravity, mass, animator flag and
 * sound. Start picks the state from the flags in the order ice, cloud, else water.
 * OnCollisionEnter pushes players back only while the prop is a cloud.
 */
using UnityEngine;

public class GenericWaterProp : MonoBehaviour
{
    public bool isWater;
    public bool isIce;
    public bool isCloud;
    public AudioSource towater;
    public AudioSource tocloud;
    public AudioSource toice;

    private Animator anim;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Ice weighs 50 for objects tagged BigIce and 1 otherwise, a cloud floats with gravity off
        // and mass 100, and water has gravity with mass 0.5.
        if (isIce)
        {
            GetComponent<Rigidbody>().useGravity = true;
            if(gameObject.tag == "BigIce")
            {
                GetComponent<Rigidbody>().mass = 50;
            }
            else
            {
                GetComponent<Rigidbody>().mass = 1;
            }
            anim.SetBool("isIce", true);
            isCloud = false;
            isWater = false;
            gameObject.transform.GetChild(1).GetComponent<Collider>().enabled = true;
            gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = false;
            gameObject.transform.GetChild(2).GetComponent<Collider>().enabled = false;
        }
        else if (isCloud)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().mass = 100;
            anim.SetBool("isCloud", true);
            isWater = false;
            gameObject.transform.GetChild(2).GetComponent<Collider>().enabled = true;
            gameObject.transform.GetChild(1).GetComponent<Collider>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = false;
        }
        else
        {
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().mass = 0.5f;
            isWater = true;
            gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = true;
            gameObject.transform.GetChild(1).GetComponent<Collider>().enabled = false;
            gameObject.transform.GetChild(2).GetComponent<Collider>().enabled = false;
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Hot")
        {
            // si trasforma in nuvola
            if (isWater)
            {
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().mass = 100;
                isWater = false;
                isCloud = true;
                anim.SetBool("isWater", false);
                anim.SetBool("isCloud", true);
                tocloud.Play();
                // Only the old and new colliders are toggled here, so keeping exactly one child
                // collider enabled depends on Start having set that up.
                gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = false;
                gameObject.transform.GetChild(2).GetComponent<Collider>().enabled = true;
            }
            else if (isIce)
            {
                GetComponent<Rigidbody>().mass = 0.5f;
                isIce = false;
                isWater = true;
                anim.SetBool("isIce", false);
                anim.SetBool("isWater", true);
                towater.Play();
                gameObject.transform.GetChild(1).GetComponent<Collider>().enabled = false;
                gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = true;
            }
            Destroy(coll.gameObject);
        }
        else  if (coll.gameObject.tag == "Cold")
        {
            // caso in cui un prop di acqua si trasforma in ghiaccio in
            // base a quello che c'è scritto di fianco al tag delle mani
            // e dell'oggetto in generale
            if (isWater)
            {
                // Freezing applies the same BigIce mass rule as Start, so a heavy block weighs 50
                // again after each melt and refreeze.
                if(gameObject.tag == "BigIce")
                {
                    GetComponent<Rigidbody>().mass = 50;
                }
                else
                {
                    GetComponent<Rigidbody>().mass = 1;
                }
                isWater = false;
                isIce = true;
                anim.SetBool("isWater", false);
                anim.SetBool("isIce", true);
                toice.Play();
                gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = false;
                gameObject.transform.GetChild(1).GetComponent<Collider>().enabled = true;
            }
            else if (isCloud) {

                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().mass = 0.5f;
                isCloud = false;
                isWater = true;
                anim.SetBool("isCloud", false);
                anim.SetBool("isWater", true);
                towater.Play();
                gameObject.transform.GetChild(2).GetComponent<Collider>().enabled = false;
                gameObject.transform.GetChild(0).GetComponent<Collider>().enabled = true;
            }
            Destroy(coll.gameObject);
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.tag == "Player1" || coll.gameObject.tag == "Player2")
        {
            if (isCloud)
            {
                // The impulse of 5 acts along the player's own negative Z, so it pushes the player
                // backward relative to the way it faces, whatever side the cloud is on.
                coll.gameObject.GetComponent<Rigidbody>().AddRelativeForce(0, 0, -5, ForceMode.Impulse);
            }
        }
    }
}
