/*
 * Starts a quiz once both platforms are activated, then opens the gate and closes the quiz when
 * Quiz_Manager reports isended. quizplayed stops the quiz from being started again after that.
 */
using UnityEngine;

public class Mech_VIAQ_Third : MonoBehaviour
{
    public GameObject platform1, platform2, quizmanager, gate;
    private Platform_Prop scriptPlat1, scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private GateProp scriptGate;
    private bool quizplayed;

    // Start is called before the first frame update
    void Start()
    {
        scriptPlat1 = platform1.GetComponent<Platform_Prop>();
        scriptPlat2 = platform2.GetComponent<Platform_Prop>();
        scriptQuiz = quizmanager.GetComponent<Quiz_Manager>();
        scriptGate = gate.GetComponent<GateProp>();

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
                // isended is reset here so it does not stay true on the Quiz_Manager after this
                // use.
                scriptQuiz.isended = false;
                scriptGate.gateactive = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
