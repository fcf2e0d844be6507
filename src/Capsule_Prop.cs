/*
 * Once other code sets isactive, opens a capsule by sliding its first two children to their
 * targets, then lowers the whole capsule to a fixed point and flags the info banner's finalpoint.
 * Start caches the banner's Info_Manager and the CinematicManager and forces isactive to false, so
 * activation has to come after Start.
 */
using UnityEngine;

public class Capsule_Prop : MonoBehaviour
{
    public bool isactive;
    private GameObject R_side;
    private GameObject L_side;
    public GameObject L_target;
    public GameObject R_target;
    public GameObject Down_target;
    public GameObject infobanner;
    public GameObject cammanager;
    private Info_Manager scriptInfo;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptInfo = infobanner.GetComponent<Info_Manager>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        isactive = false;
        L_side = transform.GetChild(0).gameObject;
        R_side = transform.GetChild(1).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (isactive)
        {
            // Set again every frame while active, so the cinematic flag stays raised for the whole
            // sequence.
            scriptCammanager.cam4trigger = true;
            L_side.transform.position = Vector3.MoveTowards(L_side.transform.position, L_target.transform.position, 2f * Time.deltaTime);
            R_side.transform.position = Vector3.MoveTowards(R_side.transform.position, R_target.transform.position, 2f * Time.deltaTime);
            // The descent starts only once both halves sit exactly on their targets, which
            // MoveTowards reaches exactly rather than approximately.
            if (L_side.transform.position == L_target.transform.position && R_side.transform.position == R_target.transform.position)
            {
                Debug.Log("SCENDE!");
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(47.1f,-35,-20.6f), 5f * Time.deltaTime);
                if(transform.position == new Vector3(47.1f, -35, -20.6f))
                {
                    scriptInfo.finalpoint = true;
                }

            }
        }
    }
}
