/*
 * Spawns both players from the choices in PlayerToUse and hands their cameras to CinematicManager.
 * Each frame it freezes or frees both players depending on the info panel and the cinematic block,
 * and handles the hold-to-switch view keys. The run timer advances until Info_Manager.finalpoint
 * is set; then the score is computed and the reveal coroutine runs once. When ncondok reaches 4,
 * the gameboard swaps its shown child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class GameManager_Third : MonoBehaviour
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
    public TextMeshProUGUI condizionatoriraff;
    public int ncondok;
    public AudioSource finalding;
    private float totalTime;
    private float minutes;
    private float seconds;
    private bool timeisrunning;
    private bool canchangecam;
    private int finalscore;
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
      if(PlayerToUse.player1 == 'F'){
        player1 = Instantiate(p1F,spawn_p1.transform.position, spawn_p1.transform.rotation);
      }
      else if(PlayerToUse.player1 == 'M'){
        player1 = Instantiate(p1M,spawn_p1.transform.position, spawn_p1.transform.rotation);
      }
      else{
        player1 = Instantiate(p1F,spawn_p1.transform.position, spawn_p1.transform.rotation);
      }

      if(PlayerToUse.player2 == 'F'){
        player2 = Instantiate(p2F,spawn_p2.transform.position, spawn_p2.transform.rotation);
      }
      else if(PlayerToUse.player2 == 'M'){
        player2 = Instantiate(p2M,spawn_p2.transform.position, spawn_p2.transform.rotation);
      }
      else{
        player2 = Instantiate(p2M,spawn_p2.transform.position, spawn_p2.transform.rotation);
      }
      scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
      scriptInfo = infomanager.GetComponent<Info_Manager>();
      // Each player prefab needs child 0 to hold TPSshooter and PlayerRigidController, child 1 its
      // normal camera, and child 2 the alternate view switched on by b or m.
      scriptShootP1 = player1.transform.GetChild(0).GetComponent<TPSshooter>();
      scriptContrP1 = player1.transform.GetChild(0).GetComponent<PlayerRigidController>();
      scriptShootP2 = player2.transform.GetChild(0).GetComponent<TPSshooter>();
      scriptContrP2 = player2.transform.GetChild(0).GetComponent<PlayerRigidController>();
      scriptCammanager = cammanager.GetComponent<CinematicManager>();
      scriptCammanager.camP1 = player1.transform.GetChild(1).gameObject;
      scriptCammanager.camP2 = player2.transform.GetChild(1).gameObject;
      timeisrunning = true;
      ncondok = 0;
      // The bonus is worth 100 per perfect quiz answer, and is raised to 1000 later if all 7 are
      // perfect.
      bonus = 100;
    }

    void Update()
    {
      // While the info panel or a cinematic blocks, both players are frozen and view switching is
      // off. Otherwise every flag is turned back on each frame, and the key handling below can
      // then override it on the same frame.
      if(scriptInfo.infoactive || scriptCammanager.blockmove)
      {
        scriptContrP1.canmove = false;
        scriptShootP1.canshoot = false;
        scriptContrP2.canmove = false;
        scriptShootP2.canshoot = false;
        canchangecam = false;
      }
      else if(!scriptInfo.infoactive || !scriptCammanager.blockmove)
      {
        scriptContrP1.canmove = true;
        scriptShootP1.canshoot = true;
        scriptContrP2.canmove = true;
        scriptShootP2.canshoot = true;
        canchangecam = true;
      }
      
      if(canchangecam)
      {
        // Holding b keeps player 1 frozen with the child 2 view shown. On the release frame GetKey
        // is false and GetKeyUp is true, so child 1 and control come back. Player 2 uses m the
        // same way.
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
        // Forces the normal cameras back whenever switching is off, so a held alternate view never
        // stays on through the info panel or a cinematic.
        player1.transform.GetChild(1).gameObject.SetActive(true);
        player1.transform.GetChild(2).gameObject.SetActive(false);
        player2.transform.GetChild(1).gameObject.SetActive(true);
        player2.transform.GetChild(2).gameObject.SetActive(false);
      }

      // The timer sums frame deltas only until finalpoint stops it, so the score below is computed
      // from a fixed time.
      if(timeisrunning)
      {
        totalTime += Time.deltaTime;
      }

      if(scriptInfo.finalpoint)
      {
        timeisrunning = false;
        // For example, a totalTime of 125.7 gives minutes 2 and seconds 5, which the reveal shows
        // as "02:05".
        minutes = Mathf.FloorToInt(totalTime / 60);
        seconds = Mathf.FloorToInt(totalTime % 60);
        if(scriptQuiz.perfectquiz == 7)
        {
          bonus = 1000;
        }
        // The score is the inverse of the time plus the quiz bonus minus 25 per error. For
        // example, 200 s with 5 perfect answers and 3 errors gives 50000 + 500 − 75 = 50425; with
        // all 7 perfect it gives 50000 + 7000 − 75 = 56925.
        finalscore = Mathf.FloorToInt(1/totalTime*10000000 + scriptQuiz.perfectquiz*bonus - scriptQuiz.totalerror*25);
        // canshowendpanel is consumed here, so FinalScore starts only once even though this block
        // runs every frame after finalpoint.
        if(scriptInfo.canshowendpanel)
        {
          StartCoroutine(FinalScore());
          scriptInfo.canshowendpanel = false;
        }
      }
      condizionatoriraff.text = ncondok.ToString();
      // The swap is applied on every frame that ncondok is exactly 4, and is not undone here if
      // the count changes.
      if(ncondok == 4)
      {
        gameboard.transform.GetChild(0).gameObject.SetActive(false);
        gameboard.transform.GetChild(1).gameObject.SetActive(true);
      }
    }

    /// <summary>
    /// Clears infoactive so Update frees the players again (unless blockmove holds), then reveals
    /// the time, perfect answers out of 7, errors and score, each with a ding. The menu button
    /// appears after 5 seconds in all.
    /// </summary>
    IEnumerator FinalScore()
    {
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
      yield return new WaitForSeconds(1f);
      finalding.Play();
      punteggiofinale.text = finalscore.ToString() + " pti";
      punteggiofinale.gameObject.SetActive(true);
      yield return new WaitForSeconds(2.5f);
      menubuttonfinale.SetActive(true);
    }

    public void OnReturnMenuPress()
    {
      // Loads the scene by name, so a scene called "MainMenu" must be in the build.
      SceneManager.LoadScene("MainMenu");
    }
}
