/*
 * Data holder for one level-select button; LevelManager fills its texts and unlocked value and
 * turns on its stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
	public Text levelText;
	public Text scoreText;
	public int unlocked;
	public bool isInteractable;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	

}
