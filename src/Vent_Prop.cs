using UnityEngine;

/// <summary>
/// Fan toggled by hot or cold shots. Child 1 is rotated and child 3 shows the state colour.
/// </summary>
public class Vent_Prop : MonoBehaviour
{
    public float speed = 2;
    public float speedcloud = 0.5f;
    public bool isactive;
    public Vector3 endpoint;

    public Material activecolor;
    public Material inactivecolor;

    public AudioSource activesound;

    // Start is called before the first frame update
    void Start()
    {
        transform.GetChild(3).GetComponent<Renderer>().material = inactivecolor;
    }

    // Update is called once per frame
    void Update()
    {
        if (isactive)
        {
            // Checking isPlaying stops the sound from restarting every frame.
            if (!activesound.isPlaying)
            {
                activesound.Play();
            }
            // speed is degrees per second around world forward.
            transform.GetChild(1).RotateAround(transform.GetChild(1).position, Vector3.forward, speed * Time.deltaTime);
            transform.GetChild(3).GetComponent<Renderer>().material = activecolor;
        }
        else if (!isactive)
        {
            transform.GetChild(3).GetComponent<Renderer>().material = inactivecolor;
        }
               
    }

    private void OnCollisionEnter(Collision collision)
    { // permette al giocatore di ghiaccio/fuoco di interagire con la ventola, disattivarla/attivarla
        if (collision.gameObject.tag == "Hot" || collision.gameObject.tag == "Cold" )
        {
            Destroy(collision.gameObject);
            // Each shot flips the state, so two hits in a row leave the fan as it was.
            isactive = !isactive;
        }
    }
}
