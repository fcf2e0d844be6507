/*
 * Drives a menu built from sibling panels under this object. index names the visible child, and
 * the level, play and back handlers hide it and show the next or previous one. Character buttons
 * set per-player selection flags and toggle marker children, and the start button appears once
 * both players have chosen. Exit opens a confirmation inside panel 0 that either quits or closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MainMenuNavigation : MonoBehaviour
{
    /// <summary>
    /// The child index shown at start, taken from the inspector. Children index + 1 and index + 2
    /// must also exist, because Start hides them.
    /// </summary>
    public int index;

    public bool p1selected;
    public bool p2selected;
    public GameObject p1F_butt;
    public GameObject p1M_butt;
    public GameObject p2F_butt;
    public GameObject p2M_butt;

    public AudioSource button_confirm;
    public AudioSource button_back;

    public GameObject startbutton;

    private void Start()
    {
        p1selected = false;
        p2selected = false;

        transform.GetChild(index).gameObject.SetActive(true);
        transform.GetChild(index + 1).gameObject.SetActive(false);
        transform.GetChild(index + 2).gameObject.SetActive(false);
        startbutton.SetActive(false);
    }

    private void Update()
    {
        // This only ever shows the start button; nothing here hides it again.
        if (p1selected == true && p2selected == true)
        {
            startbutton.SetActive(true);
        }
    }

    public void onCharacterSelect()         //selezione personaggi
    {
        // Branches on the tag of the UI object that raised the event, so each character button
        // needs one of the four P1_/P2_ tags. Picking a button hides its own child 0 and shows the
        // other button's.
        if (EventSystem.current.currentSelectedGameObject.tag == "P1_F")
        {
            button_confirm.Play();
            p1selected = true;
            p1F_butt.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            p1M_butt.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (EventSystem.current.currentSelectedGameObject.tag == "P1_M")
        {
            button_confirm.Play();
            p1selected = true;
            p1M_butt.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            p1F_butt.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (EventSystem.current.currentSelectedGameObject.tag == "P2_F")
        {
            button_confirm.Play();
            p2selected = true;
            p2F_butt.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            p2M_butt.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (EventSystem.current.currentSelectedGameObject.tag == "P2_M")
        {
            button_confirm.Play();
            p2selected = true;
            p2M_butt.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            p2F_butt.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Behaves the same as OnPlayPressed. index must stay below the child count.
    /// </summary>
    public void OnLevelSelected()       //scelta livello e personaggi
    {
        button_confirm.Play();
        transform.GetChild(index).gameObject.SetActive(false);
        index = index + 1;
        transform.GetChild(index).gameObject.SetActive(true);
    }

    public void OnPlayPressed()
    {
        button_confirm.Play();
        transform.GetChild(index).gameObject.SetActive(false);
        index = index + 1;
        transform.GetChild(index).gameObject.SetActive(true);
    }

    /// <summary>
    /// Steps back one panel; index must stay at 0 or above.
    /// </summary>
    public void OnBackPressed()     //pulsanti indietro
    {
        button_back.Play();
        transform.GetChild(index).gameObject.SetActive(false);
        index = index - 1;
        transform.GetChild(index).gameObject.SetActive(true);
    }

    public void OnExitPressed()         //pulsanti uscita
    {
        button_back.Play();
        // Child 4 of panel 0 is the exit confirmation, which OnNoExitPressed closes again.
        transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(true);
    }

    public void OnYesExitPressed()
    {
        button_confirm.Play();
        Application.Quit();
    }

    public void OnNoExitPressed()
    {
        button_back.Play();
        transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(false);
    }
}
