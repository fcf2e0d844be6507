/*
 * Drives a CharacterController for whichever player tag the object carries, reading the matching
 * _P1 or _P2 axes. Each frame it moves horizontally from the axes and turns the object to face
 * that move. A second Move call then applies a vertical velocity that gravity lowers every frame
 * and a jump raises.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public CharacterController controller;

    public float playerSpeed = 2.0f;
    public float jumpHeight = 1.0f;
    private float gravityValue = -9.81f;
    private Vector3 playerVelocity;
    private bool groundedPlayer;



    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        groundedPlayer = controller.isGrounded;
        // Clearing downward velocity on the ground stops it from building up while standing.
        if (groundedPlayer && playerVelocity.y < 0)
        {
            playerVelocity.y = 0f;
        }

        if (this.gameObject.tag == "Player1")
        {
            // WASD per muoverti DESIGNATED_P1
            Vector3 move = new Vector3(Input.GetAxis("Horizontal_P1"), 0, Input.GetAxis("Vertical_P1"));
            controller.Move(move * Time.deltaTime * playerSpeed);

            if (move != Vector3.zero)
            {
                // Facing is set only for nonzero input, since a zero vector has no direction.
                gameObject.transform.forward = move;
            }

            // tasto per saltare DESIGNATED_P1
            if (Input.GetAxis("Jump_P1") > 0 && groundedPlayer)
            {
                // With jumpHeight 1 this adds sqrt(1 × -3 × -9.81), about 5.42, upward.
                playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);
            }
            playerVelocity.y += gravityValue * Time.deltaTime;
            controller.Move(playerVelocity * Time.deltaTime);

        }

        if (this.gameObject.tag == "Player2")
        {
            // WASD per muoverti 
            Vector3 move = new Vector3(Input.GetAxis("Horizontal_P2"), 0, Input.GetAxis("Vertical_P2"));
            controller.Move(move * Time.deltaTime * playerSpeed);

            if (move != Vector3.zero)
            {
                gameObject.transform.forward = move;
            }

            // tasto per saltare 
            if (Input.GetAxis("Jump_P2") > 0 && groundedPlayer)
            {
                playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);
            }
            playerVelocity.y += gravityValue * Time.deltaTime;
            controller.Move(playerVelocity * Time.deltaTime);

        }


    }


}
