/*
 * Colours a platform's second child by what is on it and reports the result through activated and
 * actualel. A platform tagged "Player" takes player 1's or player 2's material while that player
 * stays in its trigger. One tagged "Object" lights up for anything without the Gabbia, Cold, Hot
 * or player tags. Leaving resets it to its starting material unless the leaver is hot or cold, and
 * a hot or cold object entering is destroyed and flips activated.
 */
using UnityEngine;

public class Platform_Prop : MonoBehaviour
{
    public Material materialP1;
    public Material materialP2;
    public Material materialactive;
    private Material materialneutral;

    public char actualel;
    public bool activated;

    public AudioSource soundactive;

    // Start is called before the first frame update
    void Start()
    {
        
        // The material found at start is kept as the neutral one that exits and hot/cold toggles
        // restore.
        materialneutral = this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material;

        if (activated)
        {
            this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialactive;
        }

        actualel = 'N';
    
    }


    /// <summary>
    /// Runs on every physics step while the other collider stays inside, so the material is
    /// reapplied continuously.
    /// </summary>
    public void OnTriggerStay (Collider other)
    {
        if (this.gameObject.tag == "Player")
        {
            if (other.gameObject.tag == "Player1")
            {
                this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialP1;
                actualel = '1';
                activated = true;

            }
            else if (other.gameObject.tag == "Player2")
            {
                this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialP2;
                actualel = '2';
                activated = true;

            }
        }
        else if (this.gameObject.tag == "Object")
        {
            if ((other.gameObject.tag != "Gabbia") && (other.gameObject.tag != "Cold") && (other.gameObject.tag != "Hot") && (other.gameObject.tag != "Player1") && (other.gameObject.tag != "Player2"))
            {
                this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialactive;
                actualel = 'O';
                activated = true;
            }
        }
    }

    public void OnTriggerExit (Collider other)
    {
        if ((other.gameObject.tag != "Hot") && (other.gameObject.tag != "Cold"))
        {
            this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialneutral;
            actualel = 'N';
            activated = false;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // The sound plays on every entry, not only for hot or cold objects.
        soundactive.Play();
        if ((other.gameObject.tag == "Hot")|| (other.gameObject.tag == "Cold"))
        {
            Destroy(other.gameObject);
            if (activated)
            {
                this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialneutral;
                activated = false;
            }
            else
            {
                this.gameObject.transform.GetChild(1).GetComponent<Renderer>().material = materialactive;
                activated = true;
            }
        }
    }
}
