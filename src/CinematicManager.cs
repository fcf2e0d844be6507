/*
 * Plays up to seven camera cutscenes when level scripts ask for them. Other components raise the
 * public camNtrigger flags. Update then picks the lowest-numbered raised flag whose camNisdone is
 * still false, sets blockmove and starts the matching coroutine. Each coroutine hides the
 * gameboard and both player cameras, shows child 0 of this object plus that cutscene's own child,
 * waits, then restores everything and marks the cutscene done. The level's game manager reads
 * blockmove to freeze both players, and some cutscenes pass control to the info manager by raising
 * its infoactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicManager : MonoBehaviour
{
    /// <summary>
    /// Holds the Info_Manager whose infoactive is raised after the intro, after the end cutscene
    /// and, outside the tutorial, after the platform cutscene.
    /// </summary>
    public GameObject infomanager;
    public GameObject gameboard;
    /// <summary>
    /// The level's game manager overwrites both camera fields in its Start with child 1 of each
    /// spawned player.
    /// </summary>
    public GameObject camP1;
    public GameObject camP2;
    public GameObject titlelevel;
    /// <summary>
    /// Seconds StartCam waits; endcamduration does the same for EndCam, while the other cutscenes
    /// wait a fixed 2 or 3 seconds.
    /// </summary>
    public float startcamduration = 20.0f;
    public float endcamduration = 18.0f;
    /// <summary>
    /// True from the frame a cutscene starts until its coroutine ends; the game manager locks
    /// movement and shooting while it is set.
    /// </summary>
    public bool blockmove;
    /// <summary>
    /// While true, ActivePlatCam does not raise infoactive; BalloonParkCam clears it when it
    /// finishes.
    /// </summary>
    public bool istutorial;
    /// <summary>
    /// Level scripts raise these and nothing here lowers them, so a trigger set again every frame
    /// is harmless; the isdone flags are what stop replays.
    /// </summary>
    public bool cam1trigger;
    public bool cam2trigger;
    public bool cam3trigger;
    public bool cam4trigger;
    public bool cam5trigger;
    public bool cam6trigger;
    public bool cam7trigger;
    /// <summary>
    /// Priority example: if cam2trigger and cam3trigger are both raised and cam2 is not done,
    /// StairCam plays first and ActivePlatCam starts on a later frame after blockmove clears.
    /// </summary>
    public bool cam1isdone;
    public bool cam2isdone;
    public bool cam3isdone;
    public bool cam4isdone;
    public bool cam5isdone;
    public bool cam6isdone;
    public bool cam7isdone;


    private Info_Manager scriptInfo;


    // Start is called before the first frame update
    void Start()
    {
        scriptInfo = infomanager.GetComponent<Info_Manager>();
        // Only the intro is requested at start, so it plays on the first Update and, having the
        // lowest number, wins over any trigger raised in that same frame.
        cam1trigger = true;
        cam1isdone = false;
        cam2trigger = false;
        cam2isdone = false;
        cam3trigger = false;
        cam3isdone = false;
        cam4trigger = false;
        cam4isdone = false;
        cam5trigger = false;
        cam5isdone = false;
        cam6trigger = false;
        cam6isdone = false;
        cam7trigger = false;
        cam7isdone = false;
    }

    // Update is called once per frame
    void Update()
    {
        // blockmove holds until the playing cutscene's coroutine ends, so each one starts once;
        // meanwhile the player cameras, which the level's manager turns back on, are hidden again.
        // Only one branch can fire per frame, and lower numbers win.
        if (blockmove)
        {
            camP1.SetActive(false);
            camP2.SetActive(false);
            return;
        }
        if(cam1trigger && !cam1isdone)
        {
            blockmove = true;
            StartCoroutine(StartCam());
        }
        else if(cam2trigger && !cam2isdone)
        {
            blockmove = true;
            StartCoroutine(StairCam());
        }
        else if(cam3trigger && !cam3isdone)
        {
            blockmove = true;
            StartCoroutine(ActivePlatCam());
        }
        else if(cam4trigger && !cam4isdone)
        {
            blockmove = true;
            StartCoroutine(EndCam());
        }
        else if(cam5trigger && !cam5isdone)
        {
            blockmove = true;
            StartCoroutine(BalloonParkCam());
        }
        else if(cam6trigger && !cam6isdone)
        {
            blockmove = true;
            StartCoroutine(Start_L());
        }
        else if(cam7trigger && !cam7isdone)
        {
            blockmove = true;
            StartCoroutine(Start_R());
        }
    }

    /// <summary>
    /// The intro also shows titlelevel. Like every wait here, WaitForSeconds uses scaled time, so
    /// the cutscene stalls while the pause menu holds Time.timeScale at 0.
    /// </summary>
    IEnumerator StartCam()
    {
        titlelevel.SetActive(true);
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(startcamduration);
        titlelevel.SetActive(false);
        Debug.Log("END_ANIMATION_CAM1");
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        // Raising infoactive keeps the game manager's input lock in place after blockmove drops
        // below.
        scriptInfo.infoactive = true;
        cam1isdone = true;
        // Clearing blockmove lets Update start the next pending cutscene on a later call.
        blockmove = false;
    }

    /// <summary>
    /// Requested by the arrow puzzle script through cam2trigger; shows child 2 for 3 seconds.
    /// </summary>
    IEnumerator StairCam()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        cam2isdone = true;
        blockmove = false;
    }

    /// <summary>
    /// Requested when both levers are off, through cam3trigger; shows child 3 for 2 seconds.
    /// </summary>
    IEnumerator ActivePlatCam()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        // Inside the tutorial the info panel stays off; once BalloonParkCam has run, istutorial is
        // false and later runs raise it.
        if(!istutorial)
        {
            scriptInfo.infoactive = true;
        }
        cam3isdone = true;
        blockmove = false;
    }

    /// <summary>
    /// Shows child 5 for 3 seconds and also ends the tutorial state.
    /// </summary>
    IEnumerator BalloonParkCam()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(5).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(5).gameObject.SetActive(false);
        cam5isdone = true;
        blockmove = false;
        // Only ActivePlatCam runs that start after this point see the change.
        istutorial = false;
    }

    /// <summary>
    /// Shows child 6 for 3 seconds; Start_R differs only in using child 7 and the cam7 flags.
    /// </summary>
    IEnumerator Start_L()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(false);
        cam6isdone = true;
        blockmove = false;
    }

    IEnumerator Start_R()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(7).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(7).gameObject.SetActive(false);
        cam7isdone = true;
        blockmove = false;
    }

    /// <summary>
    /// Shows child 4 for endcamduration seconds and, like the intro, raises infoactive when it
    /// ends.
    /// </summary>
    IEnumerator EndCam()
    {
        gameboard.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(4).gameObject.SetActive(true);
        camP1.SetActive(false);
        camP2.SetActive(false);
        yield return new WaitForSeconds(endcamduration);
        camP1.SetActive(true);
        camP2.SetActive(true);
        gameboard.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(4).gameObject.SetActive(false);
        scriptInfo.infoactive = true;
        cam4isdone = true;
        blockmove = false;
    }
}
