/*
 * Menu buttons record each player's character choice and the level to load. OnStartGamePressed
 * copies both choices into the static PlayerToUse fields, which GameManager_Third reads in its
 * Start, plays the confirm sound and loads the chosen scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingsMainMenu : MonoBehaviour
{
    public char player1;
    public char player2;
    public AudioSource button_confirm;
    public string levelselected;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void onCharacterSelect()
    {
      // Reads the tag of the UI object just clicked. A P1 tag changes only player1 and a P2 tag
      // only player2; any other tag leaves both as they were.
      if(EventSystem.current.currentSelectedGameObject.gameObject.tag == "P1_F")
      {
        player1 = 'F';
      }
      else if(EventSystem.current.currentSelectedGameObject.gameObject.tag == "P1_M")
      {
        player1 = 'M';
      }

      if(EventSystem.current.currentSelectedGameObject.gameObject.tag == "P2_F")
      {
        player2 = 'F';
      }
      else if(EventSystem.current.currentSelectedGameObject.gameObject.tag == "P2_M")
      {
        player2 = 'M';
      }
    }

    public void SelectTutorial()
    {
      levelselected = "Tutorial_Real";
    }

    public void SelectFirstLevel()
    {
      levelselected = "First_Level";
    }

    public void SelectSecondLevel()
    {
      levelselected = "Second_Level";
    }

    public void SelectThirdLevel()
    {
      levelselected = "Third_Level";
    }

    public void OnStartGamePressed()
    {
      button_confirm.Play();
      Debug.Log("INIZIA_IL_GIOCO!");
      // A choice never made passes on the field's serialized value, and GameManager_Third then
      // uses its fallback prefab.
      PlayerToUse.player1 = player1;
      PlayerToUse.player2 = player2;
      // levelselected must already hold a scene name from the build, set by one of the Select
      // methods or in the Inspector.
      SceneManager.LoadScene(levelselected);
    }
}
