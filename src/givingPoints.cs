/*
 * Awards pointsToGet once when a Player-tagged collider first hits this object. While the contact
 * lasts, it also lowers the player's MoveForce by 0.1 on every physics contact callback, which
 * slows the bulldozer.
 */
using UnityEngine;

public class givingPoints : MonoBehaviour {

    [HideInInspector]
    public ButtonManager buttonManagerScript;

    public bool touched;

 
    public float pointsToGet;
    /// <summary>
    /// Start does not look this up, so it has to be assigned in the Inspector before contact
    /// happens.
    /// </summary>
    public accelometerMove accelometerMoveScript;


    // Use this for initialization
    void Start () {

        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

    }


    void OnCollisionEnter(Collision other)
    {
        if (touched == false)
        {
            if (other.collider.tag == "Player")
            {
                buttonManagerScript.scorePoints = buttonManagerScript.scorePoints + pointsToGet ;
                touched = true;
            }
        }
    }

	void OnCollisionStay(Collision other)
	{
		if (other.collider.tag == "Player")
		{
			Debug.Log ("touching");
			// At a 0.02 s physics step, staying in contact for one second takes about 5 off
			// MoveForce.
			accelometerMoveScript.MoveForce = accelometerMoveScript.MoveForce - 0.1f;
		}
	}

}
