/*
 * Moves a CharacterController with the raw axes of the player tag the object carries, turning it
 * smoothly toward the direction of travel. Both tags drive the controller assigned to
 * controller_P1.
 */
using UnityEngine;

public class ThirdPersonMovement : MonoBehaviour
{
    public CharacterController controller_P1;

    public float speed = 6f;
    public float jumpForce = 5f;
    private float gravityvalue = -9.81f;

    private float turnSmoothTime = 0.1f;
    private float turnSmoothVelocity;



    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.tag == "Player1")
        {
            float horizontal = Input.GetAxisRaw("Horizontal_P1");
            float vertical = Input.GetAxisRaw("Vertical_P1");

            // Normalizing keeps diagonals from moving faster: (1,0,1) becomes about (0.71,0,0.71).
            Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;

            // The normalized vector has length 0 or 1, so this only skips frames with no input.
            if (direction.magnitude >= 0.1f)
            {

                // Atan2(x, z) gives the yaw from the +Z axis, so input (1,0,0) gives 90 degrees.
                float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
                // SmoothDampAngle eases the current yaw to the target over about turnSmoothTime,
                // taking the shorter way around.
                float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
                transform.rotation = Quaternion.Euler(0f, angle, 0f);

                controller_P1.Move(direction * speed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "Player2")
        {
            float horizontal = Input.GetAxisRaw("Horizontal_P2");
            float vertical = Input.GetAxisRaw("Vertical_P2");

            Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;

            if (direction.magnitude >= 0.1f)
            {

                float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
                float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
                transform.rotation = Quaternion.Euler(0f, angle, 0f);

                controller_P1.Move(direction * speed * Time.deltaTime);
            }
        }
    }

}
