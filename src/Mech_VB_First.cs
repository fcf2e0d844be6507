/*
 * Once both platforms are activated, asks the shared quiz manager to run every frame until it
 * reports ended. It then consumes the ended flag, turns the quiz off and opens the gate.
 * quizplayed prevents a second run.
 */
using UnityEngine;

public class Mech_VB_First : MonoBehaviour
{
    public GameObject platform1;
    public GameObject platform2;
    public GameObject quizmanager;
    public GameObject gate;

    private bool quizplayed;
    private Platform_Prop scriptPlat1;
    private Platform_Prop scriptPlat2;
    private Quiz_Manager scriptQuiz;
    private GateProp scriptGate;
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
                // Clearing isended keeps other scripts that use the same quiz manager from
                // treating this finished quiz as theirs.
                scriptQuiz.isended = false;
                scriptGate.gateactive = true;
                scriptQuiz.isactive = false;
            }
        }
    }
}
