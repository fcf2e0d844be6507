/*
 * Turns a lever off the first time any Hot or Cold tagged object enters its trigger: it plays a
 * sound, fires the animator trigger, swaps the switch material and adds one to the
 * GameManager_First counter nlevershoot. levershot makes every later hit do nothing, and the info
 * banner appears after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeverProp : MonoBehaviour
{
    private Animator anim;
    public bool isOff;
    public GameObject switcher;
    public Material activematerial;
    public Material inactivematerial;
    public GameObject infobanner;
    public GameObject gamemanager;
    public AudioSource activesound;
    private bool levershot;
    private Info_Manager scriptInfo;
    private GameManager_First scriptGameManager;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        switcher.GetComponent<Renderer>().material = activematerial;
        isOff = false;
        scriptInfo = infobanner.GetComponent<Info_Manager>();
        scriptGameManager = gamemanager.GetComponent<GameManager_First>();
        levershot = false;
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Cold" || other.gameObject.tag == "Hot")
        {
            if(!levershot){
                activesound.Play();
                anim.SetTrigger("isOff");
                switcher.GetComponent<Renderer>().material = inactivematerial;
                isOff = true;
                scriptGameManager.nlevershoot++;
                levershot = true;
                StartCoroutine(StartInfo());
            }
        }
    }

    private IEnumerator StartInfo() {
        // The counter is read when the coroutine starts, so the lever that brings it to 2 waits 3
        // plus 1 seconds, 4 in all, while the others wait 1.
        if(scriptGameManager.nlevershoot == 2){
            yield return new WaitForSeconds(3);
        }
        yield return new WaitForSeconds(1);
        scriptInfo.infoactive = true;
    }
}
