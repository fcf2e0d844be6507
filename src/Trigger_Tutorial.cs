/*
 * Raises the Info_Manager panel once both players have entered this trigger, then disables the
 * trigger object. On an object tagged Finish, it also shows the end panel and hides the banner.
 */
using UnityEngine;

public class Trigger_Tutorial : MonoBehaviour
{
    public GameObject infomanager;
    private bool p1enter, p2enter;
    private Info_Manager scriptInfo;

    // Start is called before the first frame update
    void Start()
    {
        scriptInfo = infomanager.GetComponent<Info_Manager>();

        p1enter = false;
        p2enter=false;
    }

    // Update is called once per frame
    void Update()
    {
        if(p1enter && p2enter)
        {
            if(this.gameObject.tag == "Finish")
            {
                scriptInfo.endpanel.SetActive(true);
                scriptInfo.elfbanner.SetActive(false);
            }
            scriptInfo.infoactive = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            // Deactivating the object stops Update, so the panel is raised only once. The entry
            // flags are never cleared on exit, so the players need not be inside together.
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player1"){
            p1enter =true;
        } else if(other.gameObject.tag == "Player2")
        {
            p2enter=true;
        }
    }
}
