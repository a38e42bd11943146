/*
 * Empty component with Start and Update stubs; it has no runtime effect.
 */
using UnityEngine;

public class ObjectActivation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
