/*
 * Each frame, adds the device's x acceleration, scaled by speed and frame time, to the x component
 * of the stored rotation and applies the result.
 */
using UnityEngine;

public class Cameratesting : MonoBehaviour 
{
#pragma warning disable 0108, 0649
	public  float speed = 1f;
	 Quaternion localRotation;
  
    void Start () 
    {
        localRotation = transform.rotation;
    }
  
    void Update () 
    {
        float delta = Time.deltaTime * speed;
        localRotation.x += Input.acceleration.x * delta;
        transform.rotation = localRotation;
    }
}
