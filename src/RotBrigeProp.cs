using UnityEngine;

public class RotBrigeProp : MonoBehaviour
{
    public int speed;
    private bool active;
    public GameObject platform1;
    private Platform_Prop scriptPlat1;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();

        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The bridge turns only while the linked pad is activated. speed is degrees per second
        // around world up, so 90 gives a quarter turn each second.
        if (scriptPlat1.activated)
        {
            active = true;
        }
        else
        {
            active = false;
        }

        if (active)
        {
            transform.RotateAround(transform.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
