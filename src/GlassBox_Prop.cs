/*
 * Moves a glass box to startpoint secondtowait seconds after it starts, then, once other code sets
 * isactive, moves it to endpoint and hides it on arrival. On the first active frame it adds one to
 * the GameManager_Second counter nglassboxok and, two seconds later, shows the info banner. speed
 * is a distance per frame, not per second, because MoveTowards is called without Time.deltaTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlassBox_Prop : MonoBehaviour
{
    public Vector3 startpoint;
    public Vector3 endpoint;
    public bool isactive;
    public float speed;
    public int secondtowait;
    public GameObject infomanager;
    public GameObject gamemanager;
    public GameObject cammanager;
    private bool startmoveglassbox;
    private bool wait;
    private bool notcountedyet;
    private Info_Manager scriptInfo;
    private GameManager_Second scriptGameManager;
    private CinematicManager scriptCammanager;
    // Start is called before the first frame update
    void Start()
    {
        scriptInfo = infomanager.GetComponent<Info_Manager>();
        scriptGameManager = gamemanager.GetComponent<GameManager_Second>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        startmoveglassbox = false;
        wait = true;
        isactive = false;
        notcountedyet = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (wait)
        {
            // CloseupAnim clears wait before its first yield, so it starts once.
            StartCoroutine(CloseupAnim());
        }
        if (startmoveglassbox)
        {
            transform.position = Vector3.MoveTowards(transform.position, startpoint, speed);
            if (transform.position == startpoint)
            {
                startmoveglassbox = false;
            }
        }
        if (isactive)
        {
            transform.position = Vector3.MoveTowards(transform.position, endpoint, speed);
            // notcountedyet limits the count and the banner to one time, though isactive stays
            // true on every later frame.
            if (notcountedyet) {
                scriptGameManager.nglassboxok++;
                // Run by the banner's manager, so it outlives this box once it hides.
                scriptInfo.StartCoroutine(StartInfo());
                notcountedyet = false;
            }
        }
        // This check runs every frame whether or not the box is active, so a box that reaches
        // endpoint by any path is hidden, which also stops its Update.
        if(transform.position == endpoint)
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator CloseupAnim()
    {
        wait = false;
        yield return new WaitForSeconds(secondtowait);
        startmoveglassbox = true;  
    }
    private IEnumerator StartInfo() {
        yield return new WaitForSeconds(2);
        scriptInfo.infoactive = true;
    }
}
