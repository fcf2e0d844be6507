using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;

    private Vector3 cameraLocation;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the offset from the scene layout, so the camera trails the player at a fixed
        // distance without rotating.
        cameraLocation = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position + cameraLocation;            
    }
}
