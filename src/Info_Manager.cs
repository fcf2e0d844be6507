/*
 * Steps through an instruction banner whose children are the text sections. While infoactive is
 * set, Update shows the child at texttoshow, and Space presses whichever button is showing.
 * OnNextClick moves to the next child and reveals the next or cont button after a delay.
 * OnContClick closes the banner past a child tagged "Cont", so the next activation starts on the
 * following section. When infoactive is off, Update hides the banner and the child just left, and
 * with finalpoint set Cont opens the end panel instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Info_Manager : MonoBehaviour
{
    public GameObject elfbanner;
    public GameObject transparence;
    public GameObject contbutton;
    public GameObject nextbutton;
    public GameObject endpanel;
    public bool infoactive;
    public bool finalpoint;
    public bool canshowendpanel;

    public AudioSource button_cont;
    public AudioSource button_next;

    private float sec;
    public int texttoshow;
    private bool skipinstruction;


    // Start is called before the first frame update
    void Start()
    {
        texttoshow = 0;
        sec = 2f;
        finalpoint = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (infoactive)
        {
            transparence.SetActive(true);
            elfbanner.SetActive(true);
            // Only the current child is switched on here; hiding the previous one is left to
            // OnNextClick and the inactive branch below.
            elfbanner.transform.GetChild(texttoshow).gameObject.SetActive(true);

            if (Input.GetKeyDown(KeyCode.Space))
            {
               // Space does nothing during the delay, while neither button is shown yet.
               if (nextbutton.activeInHierarchy || contbutton.activeInHierarchy)
                {
                    if (elfbanner.transform.GetChild(texttoshow).gameObject.tag == "Cont")
                    {
                        OnContClick();
                    }
                    else
                    {
                        OnNextClick();
                    }
                }            
            }

            if (Input.GetKeyDown(KeyCode.T))
            {
                // T starts a skip that the block below plays out one child per frame, even though
                // infoactive is cleared at once.
                skipinstruction = true;
                infoactive = false;
            }
        }
        else
        {
            // texttoshow - 1 is the text just left by OnContClick or by the skip; before the
            // first section there is none.
            if (texttoshow > 0)
            {
                elfbanner.transform.GetChild(texttoshow-1).gameObject.SetActive(false);
            }
            elfbanner.SetActive(false);
            transparence.SetActive(false);
        }

        if (skipinstruction)
        {
            // The skip runs to the first "Cont" child and ends there as its Cont button would.
            if (elfbanner.transform.GetChild(texttoshow).gameObject.tag != "Cont")
            {
                texttoshow++;
            }
            else
            {
                OnContClick();
                skipinstruction = false;
            }
        }
        
    }
    public void OnNextClick()
    {
        texttoshow++;
        button_next.Play();
        // The tag of the new child decides which button comes back after the delay.
        if (elfbanner.transform.GetChild(texttoshow).gameObject.tag == "Cont")
        {
            nextbutton.SetActive(false);
            elfbanner.transform.GetChild(texttoshow - 1).gameObject.SetActive(false);
            StartCoroutine(ActiveButtons(contbutton));
        }
        else
        {
            nextbutton.SetActive(false);
            elfbanner.transform.GetChild(texttoshow - 1).gameObject.SetActive(false);
            StartCoroutine(ActiveButtons(nextbutton));
        }

    }

    public void OnContClick()
    {
        button_cont.Play();
        // Here texttoshow is not advanced, unlike in the other branch.
        if (finalpoint)
        {
            infoactive = false;
            contbutton.SetActive(false);
            nextbutton.SetActive(true);
            endpanel.SetActive(true);
            canshowendpanel = true;
        }
        else
        {
            texttoshow++;
            infoactive = false;
            contbutton.SetActive(false);
            nextbutton.SetActive(true);
        }

    }

    /// <summary>
    /// Logs the button, then waits sec seconds (2 after Start) before showing it.
    /// </summary>
    private IEnumerator ActiveButtons(GameObject butt)
    {
        Debug.Log(butt);
        yield return new WaitForSeconds(sec);
        butt.SetActive(true);
    }
}
