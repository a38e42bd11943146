/*
 * Moves the object one unit up its local Y axis each frame.
 */
using UnityEngine;

public class scoreTextMovemenet : MonoBehaviour
{
    void Start()
    {
	
    }


    void Update()
    {
	    transform.Translate(0, 1, 0);
    }
}
