/*
 * Keeps one persistent object across scenes, holding static state that other scripts share: the
 * active scene name and the destruction counters. Awake sets a 60 fps target, keeps the first
 * instance as instance and destroys later copies. After each scene load, it recomputes the
 * destruction percentage and plays the menu music only in the menu scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{

	public static GameManager instance = null;
	public Timer timerScript;
	public ButtonManager buttonManagerScript;
	public accelometerMove accelometerMoveScript;

	public static string activeSceneName;

	public AudioSource audioMenu;

	public static float level1CacCount;
	public static float destructionObjectCount;
	public static float destructionobjectCurrent;

	public static float destructionProcent;




	// Use this for initialization
	void Awake () 
	{
		audioMenu = GetComponent<AudioSource>();

		activeSceneName = SceneManager.GetActiveScene().name;

		if (activeSceneName == "MainMenu")
		{
			// Awake on the first load of the main menu starts the music, because OnLevelWasLoaded
			// covers later loads.
			GetComponent<AudioSource>().Play();
		}
			Application.targetFrameRate = 60;
		if (instance == null)
		{
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);

	}

	void OnLevelWasLoaded()
	{
		// For example, 6 of 8 objects broken gives 75. When the total is 0, float division gives
		// NaN or infinity instead of throwing.
		destructionProcent = destructionobjectCurrent / destructionObjectCount * 100;

		activeSceneName = SceneManager.GetActiveScene().name;

		if (activeSceneName == "LevelSelection" || activeSceneName == "MainMenu")
		{
			if (audioMenu.isPlaying == false)
			{
				audioMenu.Play();
			}
		}
		else
		{
			audioMenu.Pause();
		}
	}
}
