/*
 * Moves the object on the world X and Z axes while W, S, A or D is held; opposite keys held
 * together cancel out.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public int speed;
    public int jumpForce;

    public Transform terracheck;
    public LayerMask terramask;
    float distanzaterra = 0.1f;

    bool toccaterra;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("w"))
        {
            // Scaling by Time.deltaTime makes speed units per second, and Space.World ignores the
            // object's own rotation.
            transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.World);
        }

        if (Input.GetKey("s"))
        {
            transform.Translate(Vector3.back * speed * Time.deltaTime, Space.World);
        }

        if (Input.GetKey("d"))
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.World);
        }

        if (Input.GetKey("a"))
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime, Space.World);
        }


    }


}
