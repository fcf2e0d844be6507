/*
 * While the central cloud's mechanism is active, moves three clouds toward their end points. It
 * then greys all four clouds and raises finalpoint, which GameManager_Second reads to end the run.
 */
using UnityEngine;

public class Mech_Finale_nuvole_Second : MonoBehaviour
{
    public GameObject cloudcentro;
    public GameObject cloud1;
    public Vector3 cloud1_endp;
    public GameObject cloud2;
    public Vector3 cloud2_endp;
    public GameObject cloud3;
    public Vector3 cloud3_endp;

    public float speed;

    public GameObject infobanner;
    public GameObject cammanager;

    public Material greycloud;


    private MechanismProp scriptCloudcentro;
    private Info_Manager scriptInfo;
    private CinematicManager scriptCammanager;
   
    void Start()
    {
        scriptCloudcentro = cloudcentro.GetComponent<MechanismProp>();
        scriptInfo = infobanner.GetComponent<Info_Manager>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
    }

    void Update()
    {
        if (scriptCloudcentro.active == true)
        {
            scriptCammanager.cam4trigger = true;

            // speed is a distance per frame, not per second: a speed of 0.05 at 60 frames per
            // second covers 3 units a second. MoveTowards lands exactly on the target, so the
            // equality test below can succeed.
            cloud1.transform.position = Vector3.MoveTowards(cloud1.transform.position, cloud1_endp, speed);
            cloud2.transform.position = Vector3.MoveTowards(cloud2.transform.position, cloud2_endp, speed);
            cloud3.transform.position = Vector3.MoveTowards(cloud3.transform.position, cloud3_endp, speed);
        }

        // Checked every frame whatever the mechanism state. finalpoint stays set once it is
        // raised.
        if (cloud1.transform.position == cloud1_endp && cloud2.transform.position == cloud2_endp && cloud3.transform.position == cloud3_endp)
        {
            cloud1.GetComponent<Renderer>().material = greycloud;
            cloud2.GetComponent<Renderer>().material = greycloud;
            cloud3.GetComponent<Renderer>().material = greycloud;
            cloudcentro.GetComponent<Renderer>().material = greycloud;

            scriptInfo.finalpoint = true;
        }
    }
}
