/*
 * While canshoot is set, spawns a projectile at the spawn point on the player's fire key (V for
 * Player1, full stop for Player2) and pushes it forward with an impulse. Shots are at least 0.7
 * seconds apart, and each projectile is destroyed after one second.
 */
using UnityEngine;

public class TPSshooter : MonoBehaviour
{
    public GameObject projectile;
    public GameObject spawnProjectile;

    public int projectilespeed = 5;
    public bool canshoot;

    private float timeBetweenProjectile = 0.7f;
    private float timeNextShoot;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (canshoot)
        {

            if (this.gameObject.tag == "Player1" && Input.GetKeyDown("v") && Time.time > timeNextShoot)
            { // lancio oggetto DESIGNATED_OLD_P1
                timeNextShoot = Time.time + timeBetweenProjectile;
                GameObject proj = Instantiate(projectile, spawnProjectile.transform.position, spawnProjectile.transform.rotation);
                // Player1's projectile takes this object's rotation, so the relative force follows
                // the player's facing; Player2's keeps the spawn point's rotation.
                proj.transform.rotation = this.transform.rotation;
                proj.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * projectilespeed, ForceMode.Impulse);
                Destroy(proj, 1.0f);
            }

            if (this.gameObject.tag == "Player2" && Input.GetKeyDown(".") && Time.time > timeNextShoot)
            { // lancio oggetto di riflesso
                timeNextShoot = Time.time + timeBetweenProjectile;
                GameObject proj = Instantiate(projectile, spawnProjectile.transform.position, spawnProjectile.transform.rotation);

                proj.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * projectilespeed, ForceMode.Impulse);
                Destroy(proj, 1.0f);
            }
        }

    }
}
