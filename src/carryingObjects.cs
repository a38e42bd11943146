/*
 * Lets the player carry one object at a time. While the player is in this object's trigger,
 * nothing is carried and ButtonManager.carry is false, the object becomes kinematic, turns into a
 * trigger and is parented to the CarryingSpot. Each frame it then slides toward that spot, and
 * setting carry to true drops it with physics restored. The shared isAlreadyCarrying flag on the
 * player's accelometerMove keeps a second object from being picked up.
 */
using UnityEngine;

public class carryingObjects : MonoBehaviour
{

    [HideInInspector]
    public Transform carryingSpot;

    [HideInInspector]
    public accelometerMove accelometerMoveScript;
    public ButtonManager buttonManagerScript;
    private Rigidbody rb;

    public Collider col;

    private bool beingCarried;
    private bool hasPlayer;

    /// <summary>
    /// travelTime is reset whenever the object is dropped, so every new carry starts its slide
    /// slowly.
    /// </summary>
    private float travelTime = 0f;


    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        carryingSpot = GameObject.Find("CarryingSpot").transform;

        // The player controller is found by the object name "UFO", which must exist in the scene.
        accelometerMoveScript = GameObject.Find("UFO").GetComponent<accelometerMove>();
        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

        col = GetComponent<BoxCollider>();

        // A BoxCollider is used by default; objects tagged "SphereCollider" use their sphere
        // collider instead.
        if (gameObject.tag == "SphereCollider")
        {
            col = GetComponent<SphereCollider>();
        }

    }
    void Update()
    {
        if (beingCarried == true)
        {
            // The fraction grows by 0.05 per second and is applied to the remaining gap each
            // frame: after one second it is 0.05, so each frame closes 5% of what is left.
            travelTime += 0.05f * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, carryingSpot.transform.position, travelTime);



            if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                if (buttonManagerScript.carry)
                {

                    if (accelometerMoveScript.isAlreadyCarrying == true)
                    {

                        // Restoring physics and a solid collider and unparenting the object leaves
                        // it where it is, with gravity acting on it.
                        rb.isKinematic = false;
                        col.isTrigger = false;
                        transform.parent = null;
                        beingCarried = false;
                        travelTime = 0f;
                        accelometerMoveScript.isAlreadyCarrying = false;

                    }


                }
            }

            else
            {
                if (buttonManagerScript.carry)
                {

                    if (accelometerMoveScript.isAlreadyCarrying == true)
                    {

                        rb.isKinematic = false;
                        col.isTrigger = false;
                        transform.parent = null;
                        beingCarried = false;
                        travelTime = 0f;
                        accelometerMoveScript.isAlreadyCarrying = false;

                    }


                }
            }
        }
        else
        {
            if (buttonManagerScript.carry == false)
            {

                if (hasPlayer == true && accelometerMoveScript.isAlreadyCarrying == false)
                {


                    // Being kinematic and a trigger stops the carried object from pushing against
                    // the bulldozer while it follows the carrying spot.
                    rb.isKinematic = true;
                    col.isTrigger = true;
                    transform.parent = carryingSpot;
                    beingCarried = true;
                    accelometerMoveScript.isAlreadyCarrying = true;
                }
            }
        }
    }
    void OnTriggerStay(Collider other)
    {

        // Only an object tagged "ufo" staying in the trigger sets the flag, and only while nothing
        // is already being carried.
        if (accelometerMoveScript.isAlreadyCarrying == false && other.gameObject.tag == "ufo")
        {
            Debug.Log("true");
            hasPlayer = true;

        }
    }

        void OnTriggerExit(Collider other)
        {
            // Only leaving contact with an object tagged "ufo" clears the flag.
            if (other.gameObject.tag == "ufo")
            {
                Debug.Log("false");
                hasPlayer = false;
            }
        }
    }
