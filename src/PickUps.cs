/*
 * Fuel pickup that spins in place and, when the player enters its trigger while boost gas is below
 * the maximum, plays a sound, adds gasToGet to the bulldozer's boostGas and removes itself.
 */
using UnityEngine;

public class PickUps : MonoBehaviour
{
    public accelometerMove accelometerMoveScript;

    public float gasToGet;

    public AudioSource gas;

    // Use this for initialization
    void Start()
    {
        // The bulldozer and the pickup sound are found by object name, so both names must exist in
        // the scene.
        accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
        gas = GameObject.Find("gasPickUp").GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, 2);

    }
    void OnTriggerEnter(Collider other)
    {
        // Only the current level is compared, so a pickup can push gas past the maximum: at 90 of
        // 100 with gasToGet 20, gas becomes 110.
        if (other.gameObject.tag == "Player" && accelometerMoveScript.boostGas < accelometerMoveScript.boostGasMax)
        {
            gas.Play();
            accelometerMoveScript.boostGas += gasToGet;
            Destroy(gameObject);
        }
    }
}
