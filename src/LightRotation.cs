/*
 * Spins its object half a degree around Y each frame, about 30 degrees per second at 60 fps.
 */
using UnityEngine;

public class LightRotation : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, 0.5f, 0);
    }
}
