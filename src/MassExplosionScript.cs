/*
 * Applies explosion impulses to nearby rigidbodies. On desktop, a mouse click pushes every
 * rigidbody within radius of the point hit by a 100-unit camera ray. Whenever ButtonManager's bomb
 * flag is set, the explosion is centred on this object instead: each rigidbody in range adds
 * pointsToGet to the shared score, and the explosive object is scheduled for destruction.
 */
using UnityEditor;
using UnityEngine;

public class MassExplosionScript : MonoBehaviour {

    public float pointsToGet, radius, force;

    public float destroyBombObjectTime;


    public Vector3 explosiveCenter;

    public GameObject explosive;
    public ButtonManager buttonManagerScript;

    // Use this for initialization
    void Start () {

        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();


    }
	
	// Update is called once per frame
	void Update () {


        if (Input.GetMouseButtonDown(0))
        {
            if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;



                // Clicks that hit nothing within 100 units do nothing.
                if (Physics.Raycast(ray, out hit, 100))
                {
                    Collider[] objectsInRange = Physics.OverlapSphere(hit.point, radius);
                    foreach (Collider objectsToMove in objectsInRange)
                    {
                        // Colliders without a rigidbody, such as static scenery, are skipped and
                        // receive no force.
                        if (objectsToMove.GetComponent<Rigidbody>() == null)
                        {
                            continue;
                        }
                        objectsToMove.GetComponent<Rigidbody>().AddExplosionForce(force, hit.point, radius, 1f, ForceMode.Impulse);
                    }
                }
            }
        }

        // This check runs every frame. While the flag stays true, points and forces are applied
        // again on each frame, once for each rigidbody in range.
        if (buttonManagerScript.bomb == true)
        {


            explosiveCenter = transform.position;

            Collider[] objectsInRange = Physics.OverlapSphere(explosiveCenter, radius);

            foreach (Collider objectsToMove in objectsInRange)
            {
                if (objectsToMove.GetComponent<Rigidbody>() == null)
                {
                    continue;
                }
                // The score rises per rigidbody, not per explosion: with pointsToGet 10, five
                // bodies in range add 50 in a single frame.
                buttonManagerScript.scorePoints += pointsToGet;
                objectsToMove.GetComponent<Rigidbody>().AddExplosionForce(force, explosiveCenter, radius, 1f, ForceMode.Impulse);
                // Destroy is delayed by destroyBombObjectTime, so the blast keeps applying until
                // then if the flag remains set.
                Destroy(explosive, destroyBombObjectTime);

            }
        }
    }
}
