/*
 * Moves a Rigidbody player while canmove is set. Update reads the tag's axes into _inputs, checks
 * for ground, drives the animator and starts jumps (C for Player1, comma for Player2). FixedUpdate
 * then moves the body by _inputs at Speed.
 */
using UnityEngine;

public class PlayerRigidController : MonoBehaviour
{
    public LayerMask Ground;
    public bool canmove;

    public float Speed = 5f;
    public float JumpHeight = 2f;
    public float GroundDistance = 0.2f;
    public float DashDistance = 5f;

    private Rigidbody _body;
    private Vector3 _inputs = Vector3.zero;
    private bool _isGrounded = true;
    private Transform _groundChecker;

    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        _body = GetComponent<Rigidbody>();
        // The second child serves as the ground-check point, so it must stay at index 1.
        _groundChecker = transform.GetChild(1);
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canmove)
        {
            // Triggers are ignored, so trigger volumes on the Ground layers don't count as ground.
            _isGrounded = Physics.CheckSphere(_groundChecker.position, GroundDistance, Ground, QueryTriggerInteraction.Ignore);

            _inputs = Vector3.zero;

            //Old unity Input DESIGNATED_OLD_P1

            if (this.gameObject.tag == "Player1")
            {
                _inputs.x = Input.GetAxis("Horizontal_P1");
                _inputs.z = Input.GetAxis("Vertical_P1");
            }
            else if (this.gameObject.tag == "Player2")
            {
                _inputs.x = Input.GetAxis("Horizontal_P2");
                _inputs.z = Input.GetAxis("Vertical_P2");
            }

            if (_inputs != Vector3.zero)
            {
                transform.forward = _inputs;
                anim.SetBool("P1_isRunning", true);
                anim.SetBool("P2_isRunning", true);
            }
            else
            {
                anim.SetBool("P2_isRunning", false);
                anim.SetBool("P1_isRunning", false);
            }

            if (this.gameObject.tag == "Player1" && Input.GetKeyDown("c") && _isGrounded)
            {
                // VelocityChange adds sqrt(2·h·g) of speed, enough to rise h; with JumpHeight 2
                // and gravity -9.81 that is about 6.26.
                _body.AddForce(Vector3.up * Mathf.Sqrt(JumpHeight * -2f * Physics.gravity.y), ForceMode.VelocityChange);
                anim.SetTrigger("P1_isJumping");
            }
            if (this.gameObject.tag == "Player2" && Input.GetKeyDown(",") && _isGrounded)
            {
                _body.AddForce(Vector3.up * Mathf.Sqrt(JumpHeight * -2f * Physics.gravity.y), ForceMode.VelocityChange);
                anim.SetTrigger("P2_isJumping");
            }

        }
        else
        {
            anim.SetBool("P2_isRunning", false);
            anim.SetBool("P1_isRunning", false);
        }

    }

    void FixedUpdate()
    {
        if (canmove)
        {
            // MovePosition runs on physics steps with the _inputs last read in Update, and
            // fixedDeltaTime makes Speed units per second.
            _body.MovePosition(_body.position + _inputs * Speed * Time.fixedDeltaTime);
        }
    }
}
