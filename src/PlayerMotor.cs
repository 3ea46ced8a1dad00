/*
 * Stores the velocity that PlayerController passes to Move each frame. FixedUpdate applies it
 * through Rigidbody.MovePosition, scaled by the fixed time step, and a zero velocity moves
 * nothing.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour
{
    private Camera Cam;

    private Vector3 velocity = Vector3.zero;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Cam = GameObject.Find("Camera2").GetComponent<Camera>();
    }

    public void Move(Vector3 _velocity)
    {
        velocity = _velocity;
    }

    void FixedUpdate()
    {
        PerformMove();
    }

    void PerformMove()
    {
        if(velocity != Vector3.zero)
        {
            rb.MovePosition(rb.position + velocity * Time.fixedDeltaTime);
        }
    }
}
