/*
 * Swings a pair of gate leaves, the first two children, open while gateactive is set and back
 * closed when it is cleared. The leaves turn in opposite directions at speed degrees per second
 * until a yaw limit is reached, and isvertical picks a second set of limits shifted by 90 degrees.
 * soundoff starts true and nothing here sets it back, so the opening sound plays at most once
 * unless other code resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GateProp : MonoBehaviour
{
    public char activedir;
    public char activecol;
    public bool gateactive;
    public float speed;
    public bool isvertical;
    public AudioSource opengatesound;
    public bool soundoff;

    private GameObject gateR;
    private GameObject gateL;

    // Start is called before the first frame update
    void Start()
    {
        gateL = transform.GetChild(0).gameObject;
        gateR = transform.GetChild(1).gameObject;
        soundoff = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (!isvertical)
        {
            if (gateactive)
            {
                Debug.Log("AVVIO COROUTINE");
                // A coroutine starts every frame while the gate is active, but soundoff lets only
                // the first one play.
                StartCoroutine(StartSoundGate());
                // Opening stops when the left leaf's yaw reaches 270 or the right one's falls to
                // 90, and closing stops at 180 for both, so a horizontal gate travels 90 degrees
                // each way. Both leaves halt as soon as either one hits its limit.
                if (gateL.transform.rotation.eulerAngles.y < 270f
                    && gateR.transform.rotation.eulerAngles.y > 90f)
                {
                    gateL.transform.RotateAround(gateL.transform.position, Vector3.up, speed * Time.deltaTime);
                    gateR.transform.RotateAround(gateR.transform.position, Vector3.up, -speed * Time.deltaTime);
                }
            }
            else
            {
                if (gateL.transform.rotation.eulerAngles.y > 180f
                    && gateR.transform.rotation.eulerAngles.y < 180f)
                {
                    gateL.transform.RotateAround(gateL.transform.position, Vector3.up, -speed * Time.deltaTime);
                    gateR.transform.RotateAround(gateR.transform.position, Vector3.up, speed * Time.deltaTime);
                }
            }
        }
        else if (isvertical)
        {
            if (gateactive)
            {
                Debug.Log("AVVIO COROUTINE");
                StartCoroutine(StartSoundGate());
                // Vertical limits: opening runs the left leaf up to 180 and the right leaf down to
                // 0, and closing returns both to 90.
                if (gateL.transform.rotation.eulerAngles.y < 180f
                    && gateR.transform.rotation.eulerAngles.y > 0f)
                {
                    gateL.transform.RotateAround(gateL.transform.position, Vector3.up, speed * Time.deltaTime);
                    gateR.transform.RotateAround(gateR.transform.position, Vector3.up, -speed * Time.deltaTime);
                }
            }
            else
            {
                if (gateL.transform.rotation.eulerAngles.y > 90f
                    && gateR.transform.rotation.eulerAngles.y < 90f)
                {
                    gateL.transform.RotateAround(gateL.transform.position, Vector3.up, -speed * Time.deltaTime);
                    gateR.transform.RotateAround(gateR.transform.position, Vector3.up, speed * Time.deltaTime);
                }
            }
        }

    }

    private IEnumerator StartSoundGate()
    {
        Debug.Log("DENTRO LA COROUTINE!!!");
        if (soundoff)
        {
            // soundoff is cleared before the wait, so coroutines started on later frames pass
            // straight through without playing.
            soundoff = false;
            yield return new WaitForSeconds(0.1f);
            opengatesound.Play();
        }
    }
}
