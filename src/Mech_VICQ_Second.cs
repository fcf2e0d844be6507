/*
 * Once both platforms are activated, it switches the quiz manager on until the manager reports
 * isended. It then marks the quiz as played, resets isended and isactive on the manager, and
 * activates the glass box. The quizplayed flag keeps the quiz from reopening; releasing a platform
 * mid-quiz leaves isactive on.
 */
using UnityEngine;

public class Mech_VICQ_Second : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject glassbox;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private GlassBox_Prop scriptGlassbox;
    private bool quizplayed;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptGlassbox = glassbox.GetComponent<GlassBox_Prop>();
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
                scriptGlassbox.isactive = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
