/*
 * Runs a two-player level. It spawns each player from the choice stored in PlayerToUse and hands
 * their cameras to the CinematicManager. Every frame it locks or releases both players' movement
 * and shooting from the info manager's infoactive and the cinematic blockmove flag. It times the
 * run, and when the info manager reports finalpoint it stops the clock, scores the run from the
 * time and the quiz manager's counts, and plays a timed reveal that ends with a menu button. It
 * also swaps the gameboard display once the lever counter reaches two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager_First : MonoBehaviour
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
    /// <summary>
    /// Prefabs for each player and body choice; any PlayerToUse value other than 'F' or 'M' falls
    /// back to p1F for player 1 and p2M for player 2.
    /// </summary>
    public GameObject p1F;
    public GameObject p1M;
    public GameObject p2F;
    public GameObject p2M;
    /// <summary>
    /// Spawned instances: child 0 carries the controller and shooter, child 1 the normal camera,
    /// and child 2 a second view shown while that player's key is held.
    /// </summary>
    private GameObject player1;
    private GameObject player2;
    public TextMeshProUGUI levershoot;
    /// <summary>
    /// Public counter that other code writes; reset to 0 in Start and copied into levershoot each
    /// frame.
    /// </summary>
    public int nlevershoot;
    public AudioSource finalding;

    /// <summary>
    /// Accumulates scaled Time.deltaTime, so time spent in the pause menu at timeScale 0 adds
    /// nothing.
    /// </summary>
    private float totalTime;
    private float minutes;
    private float seconds;
    private bool timeisrunning;
    /// <summary>
    /// False while input is locked; in that state any alternate view is forced off.
    /// </summary>
    private bool canchangecam;
    private int finalscore;
    /// <summary>
    /// Points per perfect quiz: 100, raised to 1000 when all 7 are perfect.
    /// </summary>
    private int bonus;


    private CinematicManager scriptCammanager;
    private Quiz_Manager scriptQuiz;
    private Info_Manager scriptInfo;
    private TPSshooter scriptShootP1;
    private PlayerRigidController scriptContrP1;
    private TPSshooter scriptShootP2;
    private PlayerRigidController scriptContrP2;

    // Start is called before the first frame update
    void Start()
    {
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
        scriptShootP1 = player1.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP1 = player1.transform.GetChild(0).GetComponent<PlayerRigidController>();
        scriptShootP2 = player2.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP2 = player2.transform.GetChild(0).GetComponent<PlayerRigidController>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        // Every Start runs before any Update for objects loaded with the scene, so these cameras
        // are in place before CinematicManager's first Update hides them for the intro.
        scriptCammanager.camP1 = player1.transform.GetChild(1).gameObject;
        scriptCammanager.camP2 = player2.transform.GetChild(1).gameObject;
        timeisrunning = true;
        nlevershoot = 0;
        // The board begins on child 0 and switches to child 1 when nlevershoot reaches 2.
        gameboard.transform.GetChild(0).gameObject.SetActive(true);
        gameboard.transform.GetChild(1).gameObject.SetActive(false);
        bonus = 100;
    }

    // Update is called once per frame
    void Update()
    {
        // Either an info screen or a running cutscene freezes both players.
        if (scriptInfo.infoactive || scriptCammanager.blockmove)
        {
            scriptContrP1.canmove = false;
            scriptShootP1.canshoot = false;
            scriptContrP2.canmove = false;
            scriptShootP2.canshoot = false;
            canchangecam = false;
        }
        else if(!scriptInfo.infoactive || !scriptCammanager.blockmove)
        {
            // This branch runs whenever both flags are false and reopens input; the key handling
            // below can still freeze one player again.
            scriptContrP1.canmove = true;
            scriptShootP1.canshoot = true;
            scriptContrP2.canmove = true;
            scriptShootP2.canshoot = true;
            canchangecam = true;
        }


        if (canchangecam)
        {
            // GetKey stays true while b is held, so player 1 stays frozen on the alternate view;
            // on the release frame GetKey is false and GetKeyUp restores the normal camera and
            // control.
            if(Input.GetKey("b"))
            {
                scriptContrP1.canmove = false;
                scriptShootP1.canshoot = false;
                player1.transform.GetChild(2).gameObject.SetActive(true);
                player1.transform.GetChild(1).gameObject.SetActive(false);
            }
            else if(Input.GetKeyUp("b"))
            {
                scriptContrP1.canmove = true;
                scriptShootP1.canshoot = true;
                player1.transform.GetChild(1).gameObject.SetActive(true);
                player1.transform.GetChild(2).gameObject.SetActive(false);
            }

            // Player 2 works the same way with the m key.
            if(Input.GetKey("m"))
            {
                scriptContrP2.canmove = false;
                scriptShootP2.canshoot = false;
                player2.transform.GetChild(2).gameObject.SetActive(true);
                player2.transform.GetChild(1).gameObject.SetActive(false);
            }
            else if(Input.GetKeyUp("m"))
            {
                scriptContrP2.canmove = true;
                scriptShootP2.canshoot = true;
                player2.transform.GetChild(1).gameObject.SetActive(true);
                player2.transform.GetChild(2).gameObject.SetActive(false);
            }
        }
        else
        {
            // Putting the normal cameras back while locked means a key still held when the lock
            // began does not leave the alternate view showing.
            player1.transform.GetChild(1).gameObject.SetActive(true);
            player1.transform.GetChild(2).gameObject.SetActive(false);
            player2.transform.GetChild(1).gameObject.SetActive(true);
            player2.transform.GetChild(2).gameObject.SetActive(false);
        }


        if (timeisrunning)
        {
            totalTime += Time.deltaTime;
        }

        if (scriptInfo.finalpoint)
        {
            timeisrunning = false;
            // Example: a totalTime of 125.7 gives 2 and 5, shown as 02:05.
            minutes = Mathf.FloorToInt(totalTime / 60);
            seconds = Mathf.FloorToInt(totalTime % 60);
            if (scriptQuiz.perfectquiz == 7)
            {
                bonus = 1000;
            }
            // Example: 500 s with 7 perfect quizzes and 4 errors gives 10000000 / 500 = 20000,
            // plus 7 × 1000, minus 4 × 25, for 26900. Faster runs score more; the score is
            // recomputed each frame, but totalTime is already frozen.
            finalscore = Mathf.FloorToInt(1f / totalTime * 10000000f + (scriptQuiz.perfectquiz * bonus) - (scriptQuiz.totalerror * 25));
            // The reveal starts once, as it takes canshowendpanel back.
            if (scriptInfo.canshowendpanel)
            {
                StartCoroutine(FinalScore());
                scriptInfo.canshowendpanel = false;
            }
        }
        levershoot.text = nlevershoot.ToString();
        // At exactly 2 the board shows child 1 instead of child 0; nothing here switches it back.
        if (nlevershoot == 2)
        {
            gameboard.transform.GetChild(0).gameObject.SetActive(false);
            gameboard.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Reveals the time, perfect quizzes out of 7, errors and score, each with a ding, at 0.5, 0.5,
    /// 0.5 and 1 second gaps, then shows the menu button 2.5 seconds later; each value is read when
    /// its step runs.
    /// </summary>
    IEnumerator FinalScore()
    {
        // With infoactive cleared and no cutscene running, Update reopens player input during the
        // reveal.
        scriptInfo.infoactive = false;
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
        yield return new WaitForSeconds(1.0f);
        finalding.Play();
        punteggiofinale.text = finalscore.ToString() + " pti";
        punteggiofinale.gameObject.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        menubuttonfinale.SetActive(true);

    }

    public void OnReturnMenuPress()
    {
        // Loading by name needs a scene called MainMenu in the build settings.
        SceneManager.LoadScene("MainMenu");
    }
}
