using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MechanismProp : MonoBehaviour
{
    public Vector3 startpoint;
    public Vector3 endpoint;
    public bool active;
    public float speed;
    public AudioSource rollingmech;

    public bool soundoff;

    // Start is called before the first frame update
    void Start()
    {
        // Only one step of speed is taken here, so the mechanism starts near startpoint but may
        // not be on it.
        transform.position = Vector3.MoveTowards(transform.position, startpoint, speed);
        soundoff = true; 

    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            // A new coroutine starts every frame while active. soundoff limits playback to the
            // first one that finishes waiting.
            StartCoroutine(StartSound()); 
            transform.position = Vector3.MoveTowards(transform.position, endpoint, speed);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, startpoint, speed);
            // Back at its start, the next activation plays the sound again.
            if (transform.position == startpoint)
            {
                soundoff = true;
            }
        }
    }

    private IEnumerator StartSound()
    {
        yield return new WaitForSeconds(0.1f);
        if (soundoff)
        {
            rollingmech.Play();
            soundoff = false;
        }
        // The stop check runs only in coroutines started while active, so reaching startpoint
        // after deactivation does not stop the sound.
        if (transform.position == endpoint || transform.position == startpoint)
        {
            rollingmech.Stop();
        }
    }
}
