/*
 * Moves this object, which is the camera, smoothly toward a "camspot" marker's position and
 * rotation on every physics step. camFollow offers another mode that tracks only x and z, 20 units
 * behind, while driving is allowed. startposition reparents the camera to its container and
 * restores the rotation saved in Start; ButtonManager calls it when leaving gyro view.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
#pragma warning disable 0108, 0649
	public float cameraSpeed;
	[HideInInspector]
	public Transform bulldozer;
	[HideInInspector]
	public Transform camerapos;
	[HideInInspector]
	public accelometerMove accelometerMoveScript;
	[HideInInspector]
	public bool freeze_Y = false;
	Quaternion rotationposcam;
	public GameObject cameraContainer;


	void Start()
	{
		bulldozer = GameObject.Find("camspot").transform;
		camerapos = GameObject.Find("Main Camera").transform;
		accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
		// Saves the starting rotation so startposition can restore it later.
		rotationposcam = camerapos.transform.rotation;
	}

	void FixedUpdate()
	{
		followBulldozer();
	}


	public void followBulldozer()
	{
		// In FixedUpdate, Time.deltaTime is the fixed step. With cameraSpeed 5 and a 0.02 step, t
		// is 0.1, so each step closes 10% of the remaining gap.
		transform.position = Vector3.Lerp(transform.position, bulldozer.position, cameraSpeed * Time.deltaTime);
		transform.rotation = Quaternion.Lerp(transform.rotation, bulldozer.rotation, cameraSpeed * Time.deltaTime);
	}
	public void camFollow()
	{
		if (accelometerMoveScript.canMove == true)
		{
			float interpolation = cameraSpeed * Time.deltaTime;

			Vector3 position = camerapos.transform.position;
			position.x = Mathf.Lerp(camerapos.transform.position.x, bulldozer.transform.position.x, interpolation);
			// The z target sits 20 units behind the bulldozer; y is left untouched.
			position.z = Mathf.Lerp(camerapos.transform.position.z, bulldozer.transform.position.z - 20, interpolation);
			camerapos.transform.position = position;
		}
	}

	public void startposition()
	{
		transform.SetParent(cameraContainer.transform);
		camerapos.transform.rotation = rotationposcam;
	}

}
