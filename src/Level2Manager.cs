/*
 * Ends a timed level. Start finds its helpers by object name, writes the inspector star thresholds
 * to PlayerPrefs under the scene name and disables the bomb behind the tape image. Once the
 * timer's maxTime equals 0 exactly, it shows the results with stars. It unlocks "Level3" when the
 * score beats the first threshold, and saves the score as the new best when it is higher.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level2Manager : MonoBehaviour
{
#pragma warning disable 0108, 0649
	public Timer timerScript;
	public Image bombTape;
	public ButtonManager buttonManagerScript;
	public ResultCanvasManager resultCanvasManScript;
	public float score;
	public float star1Score;
	public float star2Score;
	public float star3Score;

	private string sceneName;


	void Start()
	{
		sceneName = GameManager.activeSceneName;
		timerScript = GameObject.Find("TimerManager").GetComponent<Timer>();
		buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();
		resultCanvasManScript = GameObject.Find("ResultCanvas").GetComponent<ResultCanvasManager>();
		// Thresholds are rewritten on each start; LevelManager compares the saved best score
		// against them to show stars.
		PlayerPrefs.SetFloat(sceneName + "Star1", star1Score);
		PlayerPrefs.SetFloat(sceneName + "Star2", star2Score);
		PlayerPrefs.SetFloat(sceneName + "Star3", star3Score);
		bombTape = GameObject.Find("BombTape").GetComponent<Image>();
		bombTape.gameObject.SetActive(true);
		buttonManagerScript.bombTape = false;
	}

    // Update is called once per frame
    void Update()
    {
        // Checks run every frame while the condition holds.
        if(timerScript.maxTime == 0)
		{
			score = buttonManagerScript.scorePoints;
			resultCanvasManScript.results.gameObject.SetActive(true);
			resultCanvasManScript.Stars(score);
			if (score > PlayerPrefs.GetFloat(sceneName + "Star1"))
			{
				PlayerPrefs.SetInt("Level3", 1);
			}
			if (score > PlayerPrefs.GetFloat(sceneName + "Score"))
			{
				// The score is stored unrounded, and LevelManager shows it cast to int.
				PlayerPrefs.SetFloat(sceneName + "Score", score);
			}
		}
    }
}
