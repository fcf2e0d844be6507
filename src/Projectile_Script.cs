/*
 * Plays a throw sound on spawn, then a hit sound and destroys itself on touching anything not
 * tagged as a player.
 */
using UnityEngine;

public class Projectile_Script : MonoBehaviour
{
    public AudioSource throw_sound;
    public AudioSource hit_obj;

    private void Start()
    {
        throw_sound.Play();
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag != "Player2" && collision.gameObject.tag != "Player1")
        {
            hit_obj.Play();
            Destroy(gameObject);
        }
    }
}
