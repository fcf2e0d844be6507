/*
 * Runs the two-player level. It spawns each player's chosen character and wires their controller,
 * shooter and camera objects into the cinematic manager. Every frame it gates movement, shooting
 * and camera switching on the info banner and cinematic flags, and it keeps the run timer and the
 * glass-box counter display. When the info manager raises finalpoint, it stops the clock, computes
 * the score and starts FinalScore, which reveals the results one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GameManager_Second : MonoBehaviour
{
    public GameObject quizmanager;
    public GameObject infomanager;
    public TextMeshProUGUI perfectquiz;
    public TextMeshProUGUI errorquiz;
    public TextMeshProUGUI time;
    public TextMeshProUGUI punteggiofinale;
    public GameObject menubuttonfinale;

    public GameObject cammanager;
    public GameObject gameboard;

    public GameObject spawn_p1;
    public GameObject spawn_p2;
    public GameObject p1F;
    public GameObject p1M;
    public GameObject p2F;
    public GameObject p2M;
    private GameObject player1;
    private GameObject player2;

    public TextMeshProUGUI glassboxup;
    /// <summary>
    /// Shown on glassboxup every frame. When it equals exactly 3, Update swaps the gameboard's
    /// first child for its second. Start resets it to 0, so any inspector value is ignored.
    /// </summary>
    public int nglassboxok;

    public AudioSource finalding;

    private float totalTime;
    private float minutes;
    private float seconds;
    private bool timeisrunning;

    private bool canchangecam;

    private int finalscore;
    /// <summary>
    /// Points per perfect quiz answer. Start sets it to 100, and it is raised to 1000 once
    /// perfectquiz reaches 7.
    /// </summary>
    private int bonus;

    private CinematicManager scriptCammanager;
    private Quiz_Manager scriptQuiz;
    private Info_Manager scriptInfo;
    private TPSshooter scriptShootP1;
    private PlayerRigidController scriptContrP1;
    private TPSshooter scriptShootP2;
    private PlayerRigidController scriptContrP2;


    void Start()
    {
        //spawn player1

        if (PlayerToUse.player1 == 'F')
        {
            player1 = Instantiate(p1F, spawn_p1.transform.position, spawn_p1.transform.rotation);
        }
        else if (PlayerToUse.player1 == 'M')
        {
            player1 = Instantiate(p1M, spawn_p1.transform.position, spawn_p1.transform.rotation);
        }
        else
        {
            player1 = Instantiate(p1F, spawn_p1.transform.position, spawn_p1.transform.rotation);
        }

        //spawn player2

        if (PlayerToUse.player2 == 'F')
        {
            player2 = Instantiate(p2F, spawn_p2.transform.position, spawn_p2.transform.rotation);
        }
        else if (PlayerToUse.player2 == 'M')
        {
            player2 = Instantiate(p2M, spawn_p2.transform.position, spawn_p2.transform.rotation);
        }
        else
        {
            player2 = Instantiate(p2M, spawn_p2.transform.position, spawn_p2.transform.rotation);
        }

        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptInfo = infomanager.GetComponent<Info_Manager>();

        // Each prefab must carry its controller and shooter on child 0, its normal camera on child
        // 1 and an alternate camera on child 2. Update relies on this layout.
        scriptShootP1 = player1.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP1 = player1.transform.GetChild(0).GetComponent<PlayerRigidController>();
        scriptShootP2 = player2.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP2 = player2.transform.GetChild(0).GetComponent<PlayerRigidController>();

        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        scriptCammanager.camP1 = player1.transform.GetChild(1).gameObject;
        scriptCammanager.camP2 = player2.transform.GetChild(1).gameObject;

        timeisrunning = true;

        nglassboxok = 0;

        bonus = 100;
    }

    void Update()
    {
        if (scriptInfo.infoactive == true || scriptCammanager.blockmove == true)
        {
            scriptContrP1.canmove = false;
            scriptShootP1.canshoot = false;
            scriptContrP2.canmove = false;
            scriptShootP2.canshoot = false;

            canchangecam = false;
        }
        else if(scriptInfo.infoactive == false || scriptCammanager.blockmove == false)
        {
            scriptContrP1.canmove = true;
            scriptShootP1.canshoot = true;
            scriptContrP2.canmove = true;
            scriptShootP2.canshoot = true;

            canchangecam = true;
        }

        // cam check manager

        if (canchangecam == true)
        {
            // Holding b freezes player 1 and switches to its child 2 camera. GetKey is false on
            // the release frame, so GetKeyUp then restores child 1 and movement. The m key does
            // the same for player 2.
            if (Input.GetKey("b") == true)
            {
                scriptContrP1.canmove = false;
                scriptShootP1.canshoot = false;

                player1.transform.GetChild(2).gameObject.SetActive(true);
                player1.transform.GetChild(1).gameObject.SetActive(false);
            }
            else if (Input.GetKeyUp("b") == true)
            {
                scriptContrP1.canmove = true;
                scriptShootP1.canshoot = true;

                player1.transform.GetChild(1).gameObject.SetActive(true);
                player1.transform.GetChild(2).gameObject.SetActive(false);
            }

            if (Input.GetKey("m") == true)
            {
                scriptContrP2.canmove = false;
                scriptShootP2.canshoot = false;

                player2.transform.GetChild(2).gameObject.SetActive(true);
                player2.transform.GetChild(1).gameObject.SetActive(false);
            }
            else if (Input.GetKeyUp("m") == true)
            {
                scriptContrP2.canmove = true;
                scriptShootP2.canshoot = true;

                player2.transform.GetChild(1).gameObject.SetActive(true);
                player2.transform.GetChild(2).gameObject.SetActive(false);
            }
        }
        else
        {
            player1.transform.GetChild(1).gameObject.SetActive(true);
            player1.transform.GetChild(2).gameObject.SetActive(false);

            player2.transform.GetChild(1).gameObject.SetActive(true);
            player2.transform.GetChild(2).gameObject.SetActive(false);
        }

        if (timeisrunning == true)
        {
            totalTime = totalTime + Time.deltaTime;
        }

        // Checked every frame once finalpoint is set, so the score is recomputed each frame; the
        // reveal starts once, as it takes canshowendpanel back.
        if (scriptInfo.finalpoint == true)
        {
            timeisrunning = false;

            // For example, a totalTime of 400.7 gives 6 minutes and 40 seconds, shown as 06:40.
            minutes = Mathf.FloorToInt(totalTime / 60f);
            seconds = Mathf.FloorToInt(totalTime % 60f);

            if (scriptQuiz.perfectquiz == 7)
            {
                bonus = 1000;
            }
            // The time term shrinks as play gets longer. With 400 s, 5 perfect answers, 4 errors
            // and a bonus of 100, the score is 25000 + 500 - 100 = 25400. With 7 perfect answers,
            // the bonus term becomes 7000.
            finalscore = Mathf.FloorToInt((1f / totalTime) * 10000000 + (scriptQuiz.perfectquiz * bonus) - (scriptQuiz.totalerror * 25));

            if (scriptInfo.canshowendpanel == true)
            {
                StartCoroutine(FinalScore());
                scriptInfo.canshowendpanel = false;
            }
        }

        glassboxup.text = nglassboxok.ToString();

        if (nglassboxok == 3)
        {
            gameboard.transform.GetChild(0).gameObject.SetActive(false);
            gameboard.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    IEnumerator FinalScore()
    {
        scriptInfo.infoactive = false;

        // Each step waits, plays the ding and reveals one field. The menu button appears 5 s after
        // the coroutine starts.
        yield return new WaitForSeconds(0.5f);

        finalding.Play();
        time.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        time.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        finalding.Play();
        perfectquiz.text = scriptQuiz.perfectquiz.ToString() + "/7";
        perfectquiz.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        finalding.Play();
        errorquiz.text = scriptQuiz.totalerror.ToString();
        errorquiz.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        finalding.Play();
        punteggiofinale.text = finalscore.ToString() + " pti";
        punteggiofinale.gameObject.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        menubuttonfinale.SetActive(true);

    }

    public void OnReturnMenuPress()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
