/*
 * Once both platforms are activated, it switches the quiz manager on until the manager reports
 * isended. It then marks the quiz as played, resets isended and isactive on the manager, and
 * activates the plan mechanism. The quizplayed flag keeps the quiz from reopening; releasing a
 * platform mid-quiz leaves isactive on.
 */
using UnityEngine;

public class Mech_IXAQ_Third : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject plan;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private MechanismProp scriptPlan;
    private bool quizplayed;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptPlan = plan.GetComponent<MechanismProp>();
        quizplayed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (scriptPlat1.activated && scriptPlat2.activated && !quizplayed)
        {
            scriptQuiz.isactive = true;

            if (scriptQuiz.isended)
            {
                quizplayed = true;
                scriptQuiz.isended = false;
                scriptPlan.active = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
