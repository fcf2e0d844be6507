/*
 * Turns the cloud dark and starts the rain once another script sets active. The first four
 * children get the darkcloud material, and the fifth child is shown after half a second. The rain
 * sound plays while soundoff is true, and after three seconds in all Info_Manager.finalpoint is
 * set. Start hides the fifth child and arms soundoff, and the first run that reaches the sound
 * clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class FinalCloud_Prop : MonoBehaviour
{
    public GameObject infomanager;
    public GameObject cammanager;
    public Material darkcloud;
    public bool active;
    public AudioSource rainsound;
    public bool soundoff;
    private Info_Manager scriptInfo;
    private CinematicManager scriptCammanager;

    // Start is called before the first frame update
    void Start()
    {
        scriptInfo = infomanager.GetComponent<Info_Manager>();
        scriptCammanager = cammanager.GetComponent<CinematicManager>();
        // The rain object must be child index 4, with the four cloud meshes at indices 0 to 3.
        transform.GetChild(4).gameObject.SetActive(false);
        soundoff = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
          // A new MakeRain coroutine starts on every frame that active stays true, so soundoff is
          // what keeps the rain sound to a single Play.
          StartCoroutine(MakeRain());
        }
    }

  IEnumerator MakeRain()
  {
    scriptCammanager.cam4trigger = true;
    transform.GetChild(0).GetComponent<Renderer>().material = darkcloud;
    transform.GetChild(1).GetComponent<Renderer>().material = darkcloud;
    transform.GetChild(2).GetComponent<Renderer>().material = darkcloud;
    transform.GetChild(3).GetComponent<Renderer>().material = darkcloud;
    yield return new WaitForSeconds(0.5f);
    transform.GetChild(4).gameObject.SetActive(true);
    yield return new WaitForSeconds(1f);
    if (soundoff)
    {
      rainsound.Play();
      soundoff = false;
    }
    yield return new WaitForSeconds(1.5f);
    scriptInfo.finalpoint = true;
  }
}
