/*
 * Breakable scene object. Start counts it in GameManager's static total and finds the shared
 * sounds and scripts by object name. A hit from a Player or Bomb tagged object plays the mushroom
 * or rubble sound and breaks the object only if the impact speed exceeds durability. A hit from
 * anything else breaks it only while ButtonManager.bomb is true and the speed exceeds
 * bombDurability. A break spawns destructionPiece and raises the broken count and the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Destruction : MonoBehaviour
{
#pragma warning disable 0108, 0649
	[HideInInspector]
	public ButtonManager buttonManagerScript;
	[HideInInspector]
	public accelometerMove accelometerMoveScript;
	public float durability;
	public GameObject destructionPiece;
	public float scoreToGet;
	public AudioSource rubble;
	public AudioSource mushroom;
	public float bombDurability;
	public Text score;

	void Awake()
	{
		
	}

	void Start()
	{
		// Every instance adds one to the total, which GameManager divides into the broken count to
		// get the destruction percentage.
		GameManager.destructionObjectCount++;
		buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();
		accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
		rubble = GameObject.Find("rubbleSound").GetComponent<AudioSource>();
		mushroom = GameObject.Find("MushroomSound").GetComponent<AudioSource>();
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Bomb")
		{		
			if(gameObject.tag == "Mushroom")
			{
				mushroom.Play();
			}
			else
			{
				rubble.Play();
			}
			if (collision.relativeVelocity.magnitude > durability)
			{
				GameManager.destructionobjectCurrent++;

				Instantiate(destructionPiece, transform.position, transform.rotation);		
				// Score scales with durability and current speed; for example, durability 10,
				// scoreToGet 2 and speed 3.5 add 70 points.
				buttonManagerScript.scorePoints += durability * scoreToGet * accelometerMoveScript.currentspeed;
				// A direct hit only deactivates the object, while the bomb path destroys it.
				gameObject.SetActive(false);	
			}
			
		}
		else
		{
			if (collision.relativeVelocity.magnitude > bombDurability && buttonManagerScript.bomb == true)
			{
				GameManager.destructionobjectCurrent++;

				Instantiate(destructionPiece, transform.position, transform.rotation);
				Destroy(gameObject);
				buttonManagerScript.scorePoints += durability * scoreToGet * accelometerMoveScript.currentspeed;
				
			}
		}	
	}
}
