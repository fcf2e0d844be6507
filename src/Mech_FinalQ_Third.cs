/*
 * Once both platforms are activated, it switches the quiz manager on and keeps it on until the
 * manager reports isended. It then marks the quiz as played, resets isended and isactive on the
 * manager, and sets the final cloud active so the rain sequence starts. The quizplayed flag stops
 * the quiz from opening again; if a platform is released before the quiz ends, isactive is left
 * on.
 */
using UnityEngine;

public class Mech_FinalQ_Third : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject ultimatecloud;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private FinalCloud_Prop scriptCloud;
    private bool quizplayed;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptCloud = ultimatecloud.GetComponent<FinalCloud_Prop>();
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
                // isended is cleared here so the same finished state on the shared manager is not
                // read again.
                scriptQuiz.isended = false;
                scriptCloud.active = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
