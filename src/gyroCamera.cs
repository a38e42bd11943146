/*
 * Drives this camera from the device gyroscope once gyroEna is called: enableGyro reparents it
 * under cameraContainer, stops the bulldozer's accelometerMove and turns on Input.gyro, then the
 * main camera is reset and moved to GyroCameraSpot. Update applies the attitude each frame only
 * while gyroActivate and gyroEnabled are both true.
 */
using UnityEngine;
using UnityEngine.UI;


public class gyroCamera : MonoBehaviour
{
    public Transform gyroCamerapos, mainCamera;
    public accelometerMove accelometerMoveScript;
    public Gyroscope gyro;
    public GameObject cameraContainer;
	public Quaternion rot;
	
	public bool gyroActivate, gyroEnabled;

	private void Start ()
	{
	    accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
        gyroCamerapos = GameObject.Find("GyroCameraSpot").transform;
        mainCamera = GameObject.Find("Main Camera").transform;
	}

	void Update () {
		if (gyroEnabled && gyroActivate) {
			// rot is a 180-degree turn about Z, applied on top of the device attitude.
			transform.localRotation = gyro.attitude * rot;
		}
	}

	bool enableGyro()
	{
        if (gyroActivate)
        {
            transform.SetParent(cameraContainer.transform);
            accelometerMoveScript.canMove = false;
            gyro = Input.gyro;
            gyro.enabled = true;

            cameraContainer.transform.rotation = Quaternion.Euler(90f, 90f, 0f);

            rot = new Quaternion(0, 0, 1, 0);
            return true;
        }
        else
        {
            accelometerMoveScript.canMove = true;
            return false;
        }
		
		
	}

    public void gyroEna()
    {
        gyroEnabled = enableGyro();
        mainCamera.transform.rotation = Quaternion.identity;
        mainCamera.transform.position = gyroCamerapos.transform.position;
    }
}
