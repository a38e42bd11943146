using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the bulldozer. Update checks for falls, grounding, engine pitch decay and the
/// speedometer. FixedUpdate turns held thrust, brake, boost and steering, from arrow keys on
/// desktop or ButtonManager flags plus tilt on other devices, into velocity along the bulldozer's
/// negative forward axis. MoveForce is the shared speed value: it rises with thrust and boost,
/// decays when thrust is released, and is also read by the speedometer and reduced by obstacles.
/// Pickups refill boostGas, carried objects use isAlreadyCarrying, and the results screen clears
/// TimerCanMove.
/// </summary>
public class accelometerMove : MonoBehaviour
{

    [HideInInspector]
    public LevelStart levelstartScript;
    public Rigidbody rb;



    public ButtonManager buttonmanagerScript;
    public Collider colliderThis, colliderRamp;
    public GameObject bulldozer;
    public Transform StartDestination;

    /// <summary>
    /// MoveForce is set directly as the velocity magnitude; it is not applied as a physics force.
    /// </summary>
    public float MoveForce, backingForce, backingSpeed, maxMoveForce, moveForceMultiplySpeed,
        boostForceMultiplySpeed, rotationSpeed;
    public float currentspeed;
    public float distanceToGround;
    public float boostGasMax;

    public float boostGas;
    public float boostGasReduce;
    public bool canMove, boostCanMove;
    public bool isAlreadyCarrying;
    public bool TimerCanMove;
    private bool isGround;

    private bool thrust;

    public AudioSource engine, reverse;

    public Slider boostSlider;



    // Use this for initialization
    void Start()
    {

        levelstartScript = GameObject.Find("StartCanvas").GetComponent<LevelStart>();


        // The half height of the body collider sets how far down the ground ray reaches.
        distanceToGround = colliderThis.bounds.extents.y;
        reverse = GameObject.Find("Reverse").GetComponent<AudioSource>();
        TimerCanMove = true;
    }

    // Update is called once per frame
    void Update()
    {

        boostSlider.value = boostGas;

        // The fall reset runs before the grounding check, so a respawned bulldozer is tested at
        // its start position.
        fallingOutOfPlatform();

        // Grounding is rechecked every frame, which overrides canMove values set elsewhere, such
        // as by Timer.
        if (!isGrounded())
        {

            canMove = false;
        }
        else
        {
            canMove = true;
        }

        // Releasing Up is read here, every frame, so that it is not missed in a frame without
        // a FixedUpdate step or while FixedUpdate returns early.
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            buttonmanagerScript.thrust = false;

        }

        if (buttonmanagerScript.thrust == false || !TimerCanMove)
        {
            // Without thrust, the pitch falls at 0.9 per second between 0.6 and 2 and at 2.5 per
            // second above 2. A pitch of exactly 2 is left unchanged.
            if (engine.pitch > 0.6 &&  engine.pitch < 2)
            {
                engine.pitch -= Time.deltaTime * 0.6f * 1.5f;
            }

            else if(engine.pitch > 2)
            {
                engine.pitch -= Time.deltaTime * 2.5f ;
            }
        }

        currentspeed = rb.velocity.magnitude;
        // The needle shows MoveForce, the speed the bulldozer is driven at, not the measured
        // rigidbody speed.
        SpeedMeter.showSpeed(MoveForce, 0, 100);

    }

    void FixedUpdate()
    {
        if (TimerCanMove)
        {
            // While the bulldozer is airborne, no input, boost or decay is applied.
            if (!canMove)
            {
                return;
            }

            if (canMove && levelstartScript.levelStart)
            {

                if (SystemInfo.deviceType == DeviceType.Desktop)
                {


                    if (buttonmanagerScript.brake)
                    {


                        // Reversing only works once forward speed has dropped below 5, so the
                        // bulldozer has to slow down before backing up.
                        if (MoveForce < 5)
                        {
                            rb.velocity = transform.forward * backingSpeed;
                        }


                    }
                    if (buttonmanagerScript.thrust)
                    {

                        MovingForce();
                        // The model's front faces its negative forward axis, so driving ahead uses
                        // -transform.forward and reversing uses +forward.
                        rb.velocity = -transform.forward * MoveForce;

                    }
                    if (Input.GetKey(KeyCode.Space))
                    {
                        boosting();
                    }

                    if (Input.GetKey(KeyCode.LeftArrow))
                    {
                        transform.Rotate(0, -3, 0);

                    }
                    if (Input.GetKey(KeyCode.RightArrow))
                    {
                        transform.Rotate(0, 3, 0);

                    }
                    // Pressing and releasing Up sets and clears the shared thrust flag, so the
                    // keyboard drives the same path as the on-screen thrust button.
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        buttonmanagerScript.thrust = true ;

                        MovingForce();
                        rb.velocity = -transform.forward * MoveForce;

                    }
                    if (Input.GetKey(KeyCode.DownArrow))
                    {



                        if (MoveForce < 5)
                        {
                            rb.velocity = transform.forward * backingSpeed;
                        }





                    }
                }

                else
                {
                    if (buttonmanagerScript.brake)
                    {


                        if (MoveForce < 5)
                        {
                            rb.velocity = transform.forward * backingSpeed;
                        }




                    }

                    else if (buttonmanagerScript.thrust)
                    {

                    MovingForce();
                rb.velocity = -transform.forward * MoveForce;

            }
            // On devices other than desktop, steering comes from sideways tilt scaled by
            // rotationSpeed.
            Vector3 accelerometer = new Vector3(Input.acceleration.x, 0, Input.acceleration.y);
                transform.Rotate(0, accelerometer.x * rotationSpeed, 0);


            
        }

    }

            // Boosting takes priority over decay. Without boost or thrust, MoveForce drops by 20
            // per second, the fixed step inside FixedUpdate, and stops once it falls below zero.
            if (buttonmanagerScript.boostOn)
            {
                boosting();
            }
            else if(buttonmanagerScript.thrust == false)
            {
                if (MoveForce >= 0)
                {
                    MoveForce -= (20 * Time.deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// isGround is set by a Ground collision and cleared after one use. The first check after
    /// landing casts using the ramp collider's height plus 0.1. Later checks use the body
    /// collider's height plus 0.3.
    /// </summary>
    private bool isGrounded()
    {
        if (isGround)
        {
            distanceToGround = colliderRamp.bounds.extents.y;

            isGround = false;

            return Physics.Raycast(transform.position, -Vector3.up, distanceToGround + 0.1f);
        }
        else
        {
            distanceToGround = colliderThis.bounds.extents.y;

         

            return Physics.Raycast(transform.position, -Vector3.up, distanceToGround + 0.3f);
        }



    }
    void MovingForce()
    {
        // MoveForce grows at moveForceMultiplySpeed per second until it reaches maxMoveForce.
        if (MoveForce < maxMoveForce)
        {
            if (canMove)
            {
                MoveForce += moveForceMultiplySpeed * Time.deltaTime;

                if (engine.pitch < 3)
                {
                    // Pitch rises faster at higher speed: with MoveForce 20 and a 0.02 s step, it
                    // rises by 0.024.
                    engine.pitch += Time.deltaTime * 0.6f * (MoveForce / 10);
                }
            }

        }

    }

    void boosting()
    {

        // Boosting adds speed on top of maxMoveForce and drains gas at boostGasReduce per second,
        // stopping once gas reaches zero or below.
        if (boostGas > 0)
        {
            MoveForce += boostForceMultiplySpeed * Time.deltaTime;
            engine.pitch += Time.deltaTime * 0.4f;
            rb.velocity = -transform.forward * MoveForce;
            boostGas -= boostGasReduce * Time.deltaTime;

        }
    }


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGround = true;
        }

    }

    void fallingOutOfPlatform()
    {
        // Falling below y = -25 puts the bulldozer back at the start point, upright, stopped and
        // at idle pitch.
        if (bulldozer.transform.position.y < -25)
        {
            MoveForce = 0;

            engine.pitch = 0.6f;

            bulldozer.transform.rotation = Quaternion.identity;

            bulldozer.transform.position = StartDestination.position;

            rb.velocity = Vector3.zero;

        }
    }
}
