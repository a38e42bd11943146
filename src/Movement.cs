/*
 * Pushes its rigidbody with a force scaled by MoveForce, taken from device tilt: accelerometer x
 * maps to world x and accelerometer y to world z.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Rigidbody rb;

    public float MoveForce;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }


    void Update()
    {
        Vector3 accelerometer = new Vector3(Input.acceleration.x, 0, Input.acceleration.y);
        // The force is added every rendered frame, so the push felt depends on frame rate.
        rb.AddForce(accelerometer * MoveForce);
    }
}
