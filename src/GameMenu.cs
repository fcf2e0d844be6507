/*
 * Keeps one pause menu alive across scene loads: the first instance marks its root as persistent,
 * and later copies destroy their own root. Escape toggles the menu in any scene except MainMenu.
 * Opening it sets Time.timeScale to 0 and closing it restores 1, and the buttons that change scene
 * close it first so the next scene starts at normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameMenu : MonoBehaviour
{
    private GameObject gameMenu;
    private bool menuIsOpen;
    private Scene scene;
    public GameObject exitpanel;
    public GameObject restartpanel;
    public GameObject commandpanel;
    public AudioSource buttonsound;
    public AudioSource swooshsound;
    /// <summary>
    /// Shared across scenes; the first GameMenu to wake claims it.
    /// </summary>
    private static GameMenu instance;

    private void Awake()
    {
        gameMenu = transform.GetChild(0).gameObject;
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(transform.root.gameObject);
        }
        else
        {
            // A later copy, such as one from a scene loaded again, removes its whole root so only
            // the first menu and its panels remain.
            Destroy(transform.root.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        menuIsOpen = false;
        gameMenu.SetActive(menuIsOpen);
        
    }
    public void OpenMenu()
    {
        swooshsound.Play();
        gameMenu.SetActive(true);
        // Freezing scaled time also stalls scaled-time waits such as cutscene timers and stops the
        // level clock.
        Time.timeScale = 0.0f;
    }
    public void CloseMenu()
    {
        gameMenu.SetActive(false);
        Time.timeScale = 1.0f;
    }
    public void ContinueGame()
    {
        buttonsound.Play();
        CloseMenu();
    }
    public void ReloadPanel()
    {
        buttonsound.Play();
        restartpanel.SetActive(true);
    }
    public void CommandList()
    {
        buttonsound.Play();
        commandpanel.SetActive(true);
    }
    public void ExitPanel()
    {
        buttonsound.Play();
        exitpanel.SetActive(true);
    }
    public void ChooseCloseButton()
    {
        buttonsound.Play();
        restartpanel.SetActive(false);
        exitpanel.SetActive(false);
        commandpanel.SetActive(false);
    }

    public void ReturnToMenu()
    {
        buttonsound.Play();
        restartpanel.SetActive(false);
        exitpanel.SetActive(false);
        commandpanel.SetActive(false);
        CloseMenu();
        // CloseMenu above resets timeScale; because it is global, it would otherwise stay at 0 in
        // the loaded scene.
        SceneManager.LoadScene("MainMenu");
        
        
    }
    public void ReloadLevel()
    {
        buttonsound.Play();
        restartpanel.SetActive(false);
        exitpanel.SetActive(false);
        commandpanel.SetActive(false);
        CloseMenu();
        scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);

    }
    // Update is called once per frame
    void Update()
    {
        scene = SceneManager.GetActiveScene();
        if(scene.name != "MainMenu" && Input.GetKeyDown(KeyCode.Escape))
        {
            // Reads the panel's real state, because the buttons can close it without updating
            // menuIsOpen.
            menuIsOpen = gameMenu.activeInHierarchy;
            if(menuIsOpen)
            {
                CloseMenu();
            }
            else
            {
                OpenMenu();
            }
        }
    }
}
