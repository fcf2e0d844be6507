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
            // This relies on eulerAngles staying in 0–360. A bridge that starts at 300 or above
            // never moves.
            if (transform.rotation.eulerAngles.z < 300f)
            {
                transform.RotateAround(transform.position, Vector3.back, speed * Time.deltaTime);
            }
        }
    }
}
