/*
 * Quits the application when both players are inside this trigger at the same time. Enter and exit
 * events track each player by tag, and Update calls Application.Quit on any frame both flags are
 * true.
 */
using UnityEngine;

public class QuitScript : MonoBehaviour
{
    public bool P1in, P2in;
    // Start is called before the first frame update
    void Start()
    {
        P2in=false;
        P1in=false;
    }

    // Update is called once per frame
    void Update()
    {
        if(P1in && P2in)
        {
            Debug.Log("QUITTING!");
            // Application.Quit has no effect in the editor, so only the log line shows there.
            Application.Quit();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player1")
        {
            P1in=true;
            Debug.Log("P1 in");
        }else if(other.gameObject.tag == "Player2")
        {
            P2in=true;
            Debug.Log("P2 in");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player1")
        {
            P1in=false;
            Debug.Log("P1 out");
        }else if(other.gameObject.tag == "Player2")
        {
            P2in=false;
            Debug.Log("P2 out");
        }
    }
}
