/*
 * Requests the final quiz once both platforms are activated. When the quiz reports that it has
 * ended, this activates the cloud mechanism and stops requesting the quiz.
 */
using UnityEngine;

public class Mech_FinaleQ_Second : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject cloud;

    private bool quizplayed;

    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private MechanismProp scriptCloud;
    
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptCloud = cloud.GetComponent<MechanismProp>();
        
        quizplayed = false;
    }

    void Update()
    {
        if (scriptPlat1.activated == true && scriptPlat2.activated == true && quizplayed == false)
        {
            scriptQuiz.isactive = true;

            // isended is cleared here so the shared quiz manager starts the next trigger fresh.
            // quizplayed then keeps this block from running again.
            if (scriptQuiz.isended == true)
            {
                quizplayed = true;
                scriptQuiz.isended = false;

                scriptCloud.active = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
