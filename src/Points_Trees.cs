/*
 * Awards pointsToGet to the shared ButtonManager score the first time a Player-tagged collider
 * hits this object. The touched flag blocks any further points. Continued contact is only logged.
 */
using UnityEditor;
using UnityEngine;

public class Points_Trees : MonoBehaviour
{
    [HideInInspector]
    public ButtonManager buttonManagerScript;

    public bool touched;

    public float pointsToGet;
    // Use this for initialization
    void Start()
    {
        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

    }


    void OnCollisionEnter(Collision other)
    {
        // Because touched is public, it can also be preset in the Inspector so that an object
        // gives no points at all.
        if (touched == false)
        {
            if (other.collider.tag == "Player")
            {
                buttonManagerScript.scorePoints = buttonManagerScript.scorePoints + pointsToGet;
                touched = true;
            }
        }
    }
    void OnCollisionStay(Collision other)
    {
        if (other.collider.tag == "Player")
        {
            Debug.Log("touching");
        }
    }

}
