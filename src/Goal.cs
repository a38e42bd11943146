/*
 * When a Player tagged collider enters this trigger, stops the timer, unlocks the "Level2" key,
 * saves the remaining time times 100 as "Level1Score", blocks movement and opens the in-game menu.
 * For example, 12.5 seconds left stores 1250.
 */
using UnityEngine;

public class Goal : MonoBehaviour 
{

	public Timer timerScript;
	public ButtonManager buttonManagerScript;
	public accelometerMove accelometerMoveScript;



	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log("goal");
			timerScript.timeOn = false;
			PlayerPrefs.SetInt("Level2", 1);
			PlayerPrefs.SetFloat("Level1Score", (timerScript.maxTime*100));
			Debug.Log((timerScript.maxTime * 100));
			accelometerMoveScript.canMove = false;
			buttonManagerScript.thrust = false;
			buttonManagerScript.inGameMenu();
		}
	}


}
