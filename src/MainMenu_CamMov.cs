/*
 * Cycles four child cameras of this object in a fixed loop. The active camera slides from its
 * start point toward its end point. On arrival, the next camera is turned on, and the finished one
 * is turned off and put back at its start. The order is child 1, child 0, child 2, child 3, then
 * child 1 again. Only one flag is true at a time, and the early returns keep each Update to a
 * single camera.
 */
using UnityEngine;

public class MainMenu_CamMov : MonoBehaviour
{
    //camera polirobots
    public Vector3 startcam1, endcam1;
    //camera omni espanso
    public Vector3 startcam2, endcam2;
    //camera smistamento
    public Vector3 startcam3, endcam3;
    //camera polirobots stazione
    public Vector3 startcam4, endcam4;
    public float speedcam1, speedcam2, speedcam3, speedcam4;
    private bool cam1active, cam2active, cam3active, cam4active;

    // Start is called before the first frame update
    void Start()
    {
       // Children must be ordered to match the start and end pairs: child 0 takes startcam1, child
       // 1 startcam2, and so on.
       transform.GetChild(0).transform.position = startcam1;
       transform.GetChild(1).transform.position = startcam2;
       transform.GetChild(2).transform.position = startcam3;
       transform.GetChild(3).transform.position = startcam4;

       cam2active = true;

       cam1active = false;
       cam3active = false;
       cam4active = false;

    }

    // Update is called once per frame
    void Update()
    {
        if(cam1active)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            // Speeds are distances per frame, not per second, since no Time.deltaTime is applied;
            // for example, speedcam1 of 0.1 at 60 frames a second covers 6 units a second.
            transform.GetChild(0).transform.position = Vector3.MoveTowards(transform.GetChild(0).transform.position, endcam1, speedcam1);
            // MoveTowards returns the target itself once the remaining distance is within one
            // step, so this arrival check is reached.
            if(transform.GetChild(0).transform.position == endcam1)
            {
                cam1active = false;
                cam3active = true;
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(0).gameObject.SetActive(false);

                transform.GetChild(0).transform.position = startcam1;
            }
            return;
        }

        if(cam2active)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).transform.position = Vector3.MoveTowards(transform.GetChild(1).transform.position, endcam2, speedcam2);
            if(transform.GetChild(1).transform.position == endcam2)
            {
                cam2active = false;
                cam1active = true;
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(false);

                transform.GetChild(1).transform.position = startcam2;
            }
            return;
        }

        if(cam3active)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).transform.position = Vector3.MoveTowards(transform.GetChild(2).transform.position, endcam3, speedcam3);
            if(transform.GetChild(2).transform.position == endcam3)
            {
                cam3active = false;
                cam4active = true;
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(2).gameObject.SetActive(false);

                transform.GetChild(2).transform.position=startcam3;
            }
            return;
        }

        if(cam4active)
        {
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(3).transform.position = Vector3.MoveTowards(transform.GetChild(3).transform.position, endcam4, speedcam4);
            if(transform.GetChild(3).transform.position == endcam4)
            {
                cam4active = false;
                cam2active = true;
                transform.GetChild(1).gameObject.SetActive(true);
                transform.GetChild(3).gameObject.SetActive(false);

                transform.GetChild(3).transform.position = startcam4;
            }
        }
    }
}
