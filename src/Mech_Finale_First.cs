/*
 * Once both platforms are activated, asks the shared quiz manager to run every frame until it
 * reports ended. It then consumes the ended flag, turns the quiz off and activates the capsule.
 * quizplayed stops this from happening a second time.
 */
using UnityEngine;

public class Mech_Finale_First : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject capsule;
    
    private bool quizplayed;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private Capsule_Prop scriptCapsule;
    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptCapsule = capsule.GetComponent<Capsule_Prop>();
        quizplayed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(scriptPlat1.activated && scriptPlat2.activated && !quizplayed)
        {
            scriptQuiz.isactive = true;
            if(scriptQuiz.isended)
            {
                quizplayed = true;
                // Resetting isended lets the next script that uses the same quiz manager wait for
                // its own quiz.
                scriptQuiz.isended = false;
                scriptCapsule.isactive = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
