using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// A rotatable arrow whose colour follows the last shot. direction is 'R', 'L' or 'N' from its yaw,
/// and colornow is 'H' or 'C'.
/// </summary>
public class ArrowProperties : MonoBehaviour
{
    public char direction; 
    public float rotspeed = 2f;
    public bool RotableArrow;
    public char colornow;
    public Material hotcolor;
    public Material coldcolor;
    

    public AudioSource hitsound;

    private bool rotation;
    private GameObject sustainaxis;
    private GameObject arrow;

    // Start is called before the first frame update
    void Start()
    {

        // Needs a child with its own child: the arrow mesh is child 0, and its first child is the
        // pivot it rotates around.
        sustainaxis = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
        arrow = gameObject.transform.GetChild(0).gameObject;
 
        if (RotableArrow)
        {
        }
        else
        {
            // congelo tutti gli assi di posizione e rotazione
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        // Any colornow other than 'H' or 'C' keeps the material set in the scene.
        if(colornow == 'H')
        {
            arrow.GetComponent<Renderer>().material = hotcolor;
        }else if(colornow == 'C')
        {
            arrow.GetComponent<Renderer>().material = coldcolor;
        }

    }

    // Update is called once per frame
    void Update()
    {


        if (RotableArrow)
        {
            // faccio ruotare la sfera rigida in cui è imbustata
            
            if (rotation)
            {
                // libero solo la rotazione sull'asse y
                gameObject.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezeRotationY;
                // Time.fixedDeltaTime is used inside Update, so the turn speed is per frame, not
                // per second: rotspeed 2 with a 0.02 step gives 0.04 degrees per frame.
                transform.RotateAround(sustainaxis.transform.position, Vector3.up, rotspeed * Time.fixedDeltaTime);
                // Stops when the rounded yaw reaches 90 or 270 in this step, so a turn that starts
                // there leaves it first. A step larger than about 1 degree per frame could skip
                // past both and never stop.
                if ((Mathf.Round(gameObject.transform.rotation.eulerAngles.y) == 90f || Mathf.Round(gameObject.transform.rotation.eulerAngles.y) == 270f)
                    && Mathf.Round(gameObject.transform.rotation.eulerAngles.y - rotspeed * Time.fixedDeltaTime) != Mathf.Round(gameObject.transform.rotation.eulerAngles.y))
                {
                    rotation = false;
                    // congelo tutti gli assi di posizione e rotazione
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                }
            }

            // verifico la direzione attuale del braccio
            if (gameObject.transform.rotation.eulerAngles.y > 60f && gameObject.transform.rotation.eulerAngles.y < 120f)
            {
                direction = 'R';
            }
            else if (gameObject.transform.rotation.eulerAngles.y > 240f && gameObject.transform.rotation.eulerAngles.y < 300f)
            {
                direction = 'L';
            }
            else
            {
                direction = 'N';
            }
        }

    }

    /// <summary>
    /// Any hot or cold hit starts a turn, even when the colour does not change. The shot is
    /// destroyed on contact.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Hot")
        {
            hitsound.Play();
            Destroy(collision.gameObject);
            arrow.GetComponent<Renderer>().material = hotcolor;
            colornow = 'H';
            rotation = true;
        }else if(collision.gameObject.tag == "Cold")
        {
            hitsound.Play();
            Destroy(collision.gameObject);
            arrow.GetComponent<Renderer>().material = coldcolor;
            colornow = 'C';
            rotation = true;
        }

    }
}
