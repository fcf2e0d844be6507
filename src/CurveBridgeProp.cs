using UnityEngine;

public class CurveBridgeProp : MonoBehaviour
{
    public bool active;
    public float speed;

    /// <summary>
    /// Once active, the bridge rolls about world back until its Z euler angle reaches 300.
    /// </summary>
    void Start()
    {
        active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            // Rolling lowers the Z angle, from 0 across the wrap to 360 and down to 300. A bridge
            // that starts between 180 and 300 never moves.
            if (transform.rotation.eulerAngles.z < 180f || transform.rotation.eulerAngles.z > 300f)
            {
                transform.RotateAround(transform.position, Vector3.back, speed * Time.deltaTime);
            }
        }
    }
}
