/*
 * Runs a two-player tutorial scene. Start spawns each player's prefab from PlayerToUse and caches
 * the scripts on each player's children. It also hands each player's camera child to the
 * CinematicManager. Each frame, Update gates movement and shooting from the Info_Manager and
 * camera-manager flags and lets each player hold a key for an alternate view. It also counts play
 * time until Info_Manager reports finalpoint. The player prefabs must keep their child order,
 * since every lookup is by index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager_Tutorial : MonoBehaviour
{
    public GameObject infomanager, cammanager, gameboard, spawn_p1, spawn_p2, p1F, p1M, p2F, p2M;
    private bool blockmove;

    private GameObject player1, player2;


    private float totalTime, minutes, seconds;
    private bool timeisrunning, canchangecam;
    private int finalscore, bonus;

    private CinematicManager scriptCammanager;
    private Info_Manager scriptInfo;
    private TPSshooter scriptShootP1, scriptShootP2;
    private PlayerRigidController scriptContrP1, scriptContrP2;

    // Start is called before the first frame update
    void Start(){
        // Any value other than 'F' or 'M' falls back to the F prefab for player 1, while player 2
        // below falls back to the M prefab.
        if(PlayerToUse.player1=='F'){
        player1 = Instantiate(p1F, spawn_p1.transform.position, spawn_p1.transform.rotation);
        } else if(PlayerToUse.player1=='M'){
            player1 = Instantiate(p1M, spawn_p1.transform.position, spawn_p1.transform.rotation);
        } else{ player1 = Instantiate(p1F, spawn_p1.transform.position, spawn_p1.transform.rotation); }
        
        if(PlayerToUse.player2=='F'){
        player2 = Instantiate(p2F, spawn_p2.transform.position, spawn_p2.transform.rotation);
        } else if(PlayerToUse.player2=='M'){
            player2 = Instantiate(p2M, spawn_p2.transform.position, spawn_p2.transform.rotation);
        }else{player2 = Instantiate(p2M, spawn_p2.transform.position, spawn_p2.transform.rotation);}
        
        scriptInfo = infomanager.GetComponent<Info_Manager>();
        // Child 0 must carry both TPSshooter and PlayerRigidController; child 1 is handed out as
        // the camera and child 2 is the alternate view toggled in Update.
        scriptShootP1 = player1.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP1 = player1.transform.GetChild(0).GetComponent<PlayerRigidController>();
        scriptShootP2 = player2.transform.GetChild(0).GetComponent<TPSshooter>();
        scriptContrP2 = player2.transform.GetChild(0).GetComponent<PlayerRigidController>();

        scriptCammanager = cammanager.GetComponent<CinematicManager>();

        scriptCammanager.camP1 = player1.transform.GetChild(1).gameObject;
        scriptCammanager.camP2 = player2.transform.GetChild(1).gameObject;

        timeisrunning = true;
        bonus = 100;
    }

    // Update is called once per frame
    void Update(){
        // While an info panel is showing or the cinematic blocks movement, both players are frozen
        // and view switching is off. These values are rewritten every frame, so changes to canmove
        // or canshoot made elsewhere are overwritten here.
        if(scriptInfo.infoactive || scriptCammanager.blockmove){
            scriptContrP1.canmove=false;
            scriptShootP1.canshoot=false;
            scriptContrP2.canmove=false;
            scriptShootP2.canshoot=false;
            canchangecam=false;
        } else if(!scriptInfo.infoactive || scriptCammanager.blockmove){
            scriptContrP1.canmove=true;
            scriptShootP1.canshoot=true;
            scriptContrP2.canmove=true;
            scriptShootP2.canshoot=true;
            canchangecam=true;
        }

        if(canchangecam){
            // GetKey is true on every frame the key is held, keeping the child 2 view on and the
            // player frozen. On the release frame GetKey is false and GetKeyUp is true, so the
            // else branch restores the camera and control.
            if(Input.GetKey("b")){//giocatore 1
                scriptContrP1.canmove=false;
                scriptShootP1.canshoot=false;
                player1.transform.GetChild(2).gameObject.SetActive(true);
                player1.transform.GetChild(1).gameObject.SetActive(false);
            } else if(Input.GetKeyUp("b")) {
                scriptContrP1.canmove=true;
                scriptShootP1.canshoot=true;
                player1.transform.GetChild(1).gameObject.SetActive(true);
                player1.transform.GetChild(2).gameObject.SetActive(false);
            }

            if(Input.GetKey("m")){//giocatore 2
                scriptContrP2.canmove=false;
                scriptShootP2.canshoot=false;
                player2.transform.GetChild(2).gameObject.SetActive(true);
                player2.transform.GetChild(1).gameObject.SetActive(false);
            } else if(Input.GetKeyUp("m")) {
                scriptContrP2.canmove=true;
                scriptShootP2.canshoot=true;
                player2.transform.GetChild(1).gameObject.SetActive(true);
                player2.transform.GetChild(2).gameObject.SetActive(false);
            }
        } else{
            // With switching off, both players are put back on their child 1 camera, so an
            // alternate view held when a freeze starts does not stick.
            player1.transform.GetChild(1).gameObject.SetActive(true);
            player1.transform.GetChild(2).gameObject.SetActive(false);
            player2.transform.GetChild(1).gameObject.SetActive(true);
            player2.transform.GetChild(2).gameObject.SetActive(false);
        }

        if(timeisrunning){
            totalTime+=Time.deltaTime;
        }
        

        if(scriptInfo.finalpoint){
            timeisrunning = false;
            // Example: totalTime 125.7 gives minutes 2 and seconds 5.
            minutes = Mathf.FloorToInt(totalTime / 60);
            seconds = Mathf.FloorToInt(totalTime % 60);
            // The coroutine starts once, as it takes canshowendpanel back.
            if(scriptInfo.canshowendpanel){
                StartCoroutine(FinalScore());
                scriptInfo.canshowendpanel=false;
            }
        }
    }

    IEnumerator FinalScore(){
        scriptInfo.infoactive=false;
        yield return new WaitForSeconds(0.5f);
    }

    public void OnReturnMenuPress()
    {
        // LoadScene by name only finds a scene that is included in the build settings.
        SceneManager.LoadScene("MainMenu");
    }


}
