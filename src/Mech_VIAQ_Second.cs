/*
 * Requests a quiz once both platforms are activated. When the quiz ends, this marks its glass box
 * active for Mech_PlatFin_Second, and quizplayed makes this a one-time event.
 */
using UnityEngine;

public class Mech_VIAQ_Second : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject glassbox;

    private bool quizplayed;

    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private GlassBox_Prop scriptGlassbox;

    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptGlassbox = glassbox.GetComponent<GlassBox_Prop>();

        quizplayed = false;
    }

    void Update()
    {
        if (scriptPlat1.activated == true && scriptPlat2.activated == true && quizplayed == false)
        {
            scriptQuiz.isactive = true;

            // Clearing isended first means the next quiz trigger starts from a cleared flag.
            // Dropping isactive then releases the quiz manager.
            if (scriptQuiz.isended == true)
            {
                quizplayed = true;
                scriptQuiz.isended = false;

                scriptGlassbox.isactive = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
