/*
 * Spins a vent child one way until a Cold tagged object enters the trigger, then spins it the
 * other way, recolors a sensor child and shows the info banner a second later. The first Cold hit
 * also adds one to the GameManager_Third counter ncondok, and notcoldyet stops later hits from
 * counting again. The sensor and vent are found by child index 1 and 4, so the hierarchy order
 * must stay fixed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CondizProp : MonoBehaviour
{
    public float speed = 4f;
    private GameObject sensor;
    private GameObject vent;
    public Material hotcolor;
    public Material coldcolor;
    public bool iscold;
    public GameObject infomanager;
    public GameObject gamemanager;
    public AudioSource activesound;
    private bool notcoldyet;
    private Info_Manager scriptInfo;
    private GameManager_Third scriptGameManager;

    // Start is called before the first frame update
    void Start()
    {
        scriptGameManager = gamemanager.GetComponent<GameManager_Third>();
        scriptInfo = infomanager.GetComponent<Info_Manager>();
        sensor = gameObject.transform.GetChild(1).gameObject;
        vent = gameObject.transform.GetChild(4).gameObject;
        sensor.gameObject.GetComponent<Renderer>().material = hotcolor;
        iscold = false;
        notcoldyet = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(iscold == false)
        {
            // The vent turns about its own forward axis at speed degrees per second, so at the
            // default of 4 it turns 4 degrees each second.
            vent.transform.RotateAround(vent.transform.position, vent.transform.forward, speed * Time.deltaTime);
        }else if(iscold == true)
        {
            vent.transform.RotateAround(vent.transform.position, vent.transform.forward, -speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Cold")
        {
            activesound.Play();
            sensor.gameObject.GetComponent<Renderer>().material = coldcolor;
            iscold = true; 
            // Each Cold hit starts another one-second delay; later hits only set infoactive true
            // again.
            StartCoroutine(StartInfo());
            if (notcoldyet) {
                scriptGameManager.ncondok++;
                notcoldyet = false;
            }

        }
    }

    private IEnumerator StartInfo() {
        yield return new WaitForSeconds(1);
        scriptInfo.infoactive = true;
    }
}
