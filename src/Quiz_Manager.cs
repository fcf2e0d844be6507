/*
 * Runs a series of multiple-choice quizzes with the game paused. While isactive is set, Update
 * shows the first child, an intro panel, with its sub-child for quiz number quizcompleti, and
 * holds Time.timeScale at 0. OnStartQuizPressed hides that panel and opens the next page among the
 * later children. OnAnswerClick colours and disables the pressed button, counts misses, and on a
 * right answer reveals the next-step button, or the end button on a page tagged "FinalQuiz".
 * OnEndButtonPressed closes the page, restores time and marks the quiz completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quiz_Manager : MonoBehaviour
{
    public int nquiz;
    public GameObject nextstep;
    public GameObject endbutton;
    public bool isactive;
    public bool isended;
    public GameObject quizboard;
    public int quizcompleti;
    public int totalerror;
    public int actualerror;
    public int perfectquiz;

    public AudioSource errorsound;
    public AudioSource correctsound;
    public AudioSource buttonsound;

    private int i;
    private ColorBlock colors;
    private bool startbuttonpress;


    // Start is called before the first frame update
    void Start()
    {
        nextstep.SetActive(false);

        endbutton.SetActive(false);

        // i indexes the page shown among this object's children and only grows after Start, so
        // each quiz opens after the previous quiz's final page.
        i = 0;
        quizcompleti = 0;

        colors.colorMultiplier = 2f;
        isactive = false;
        isended = false;
        perfectquiz = 0;
        actualerror = 0;
        totalerror = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (isactive && !startbuttonpress)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.transform.GetChild(quizcompleti).gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        else if (isactive && startbuttonpress)
        {
            // The intro is already hidden, but time stays held at 0 until OnEndButtonPressed.
            Time.timeScale = 0;
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
            if (quizcompleti > 0)
            {
                // quizcompleti was raised when the last quiz ended, so the intro sub-child to hide
                // is the one before it.
                transform.GetChild(0).gameObject.transform.GetChild(quizcompleti-1).gameObject.SetActive(false);
            }
        }
    }

    public void OnAnswerClick()
    {

        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.tag == "CorrectAns")
        {
            correctsound.Play();
            colors.normalColor = new Color32(56, 255, 0, 255);
            colors.highlightedColor = new Color32(55, 250, 77, 255);
            colors.selectedColor = new Color32(56, 255, 0, 255);
            colors.pressedColor = new Color32(55, 250, 77, 255);
            colors.disabledColor = new Color32(56, 255, 0, 128);

            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button>().colors = colors;
            // The right button is disabled too, so it counts once; disabledColor keeps it green.
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;

            // actualerror is reset after every correct answer, so perfectquiz counts pages
            // answered without a miss.
            if (actualerror == 0)
            {
                perfectquiz++;
            }

            if (transform.GetChild(i).gameObject.tag == "FinalQuiz")
            {
                endbutton.SetActive(true);
                totalerror += actualerror;
                actualerror = 0;
            }
            else
            {
                // Vai al prossimo quiz      
                nextstep.SetActive(true);
                totalerror += actualerror;
                actualerror = 0;
            }

        }
        else
        {
            errorsound.Play();
            colors.normalColor = new Color32(135, 0, 2, 255);
            colors.highlightedColor = new Color32(255, 44, 0, 255);
            colors.selectedColor = new Color32(135, 0, 2, 255);
            colors.pressedColor = new Color32(255, 44, 0, 255);
            colors.disabledColor = new Color32(135, 0, 2, 128);

            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button>().colors = colors;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;

            // The wrong button is disabled, so each wrong option adds at most one error.
            actualerror++;            
        }
    }

    public void OnNextStepPressed()
    {
        buttonsound.Play();
        transform.GetChild(i).gameObject.SetActive(false);
        // Pages of one quiz must be consecutive children, since the next page is the next sibling.
        i++;
        transform.GetChild(i).gameObject.SetActive(true);
        nextstep.SetActive(false);
       
    }

    public void OnEndButtonPressed()
    {
        buttonsound.Play();
        // Time is given back only here, when the quiz ends.
        Time.timeScale = 1;
        quizcompleti++;
        isended = true;
        isactive = false;
        startbuttonpress = false;

        transform.GetChild(i).gameObject.SetActive(false);
        endbutton.SetActive(false);

    }

    public void OnStartQuizPressed()
    {
        buttonsound.Play();
        transform.GetChild(0).gameObject.transform.GetChild(quizcompleti).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        startbuttonpress = true;

        // i starts at 0, so the first quiz's first page is child 1, right after the intro panel.
        i++;
        transform.GetChild(i).gameObject.SetActive(true);

    }
}
