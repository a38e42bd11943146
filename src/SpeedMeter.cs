/*
 * Rotates a speedometer needle. Start stores the instance in a static field, and the static
 * showSpeed maps a speed value linearly onto angles from 125 degrees down to -135 degrees around
 * Z. accelometerMove calls it every frame.
 */
using UnityEngine;
using UnityEditor;
using UnityEngine.UI;

public class SpeedMeter : MonoBehaviour
{

    static float minAngle = 125, maxAngle = -135;
    static SpeedMeter thisSpeedo;
	// Use this for initialization
	void Start ()
    {
        // showSpeed uses whichever instance started last, and it needs one to have started before
        // it is called.
        thisSpeedo = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    public static void showSpeed(float speed, float min, float max)
    {
        // Displays speed from minimum speed to maximum speed
        float angle = Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(min, max, speed*3));
        thisSpeedo.transform.eulerAngles = new Vector3(0, 0, angle);
    }
}
