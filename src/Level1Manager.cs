/*
 * Runs the end-of-level checks for a level whose goal is a static count that must reach 18. Start
 * finds its helpers by object name, zeroes that count and writes the inspector star thresholds to
 * PlayerPrefs under the scene name. It also shows the bomb tape image and disables the bomb. Each
 * frame, Update shows the count. When the goal is reached or the timer runs out, it shows the
 * results with stars and saves a better score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level1Manager : MonoBehaviour
{
#pragma warning disable 0108, 0649
	public ButtonManager buttonManagerScript;
	public Text countText;
	public Image bombTape;
	public int cactusCount;
	public ResultCanvasManager resultCanvasManScript;
	public Timer timerScript;
	public float score;

	public float star1Score;
	public float star2Score;
	public float star3Score;

	private string sceneName;



	// Use this for initialization
	void Start()
	{
		sceneName = GameManager.activeSceneName;
		buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();
		countText = GameObject.Find("cactusCountText").GetComponent<Text>();
		resultCanvasManScript = GameObject.Find("ResultCanvas").GetComponent<ResultCanvasManager>();
		timerScript = GameObject.Find("TimerManager").GetComponent<Timer>();
		GameManager.level1CacCount = 0;
		// Thresholds are written on every start so LevelManager can compare the saved best score
		// against them to light stars.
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
		countText.text = GameManager.level1CacCount+"/18";

		// This runs every frame while the count stays at 18, so the results and PlayerPrefs writes
		// repeat.
		if (GameManager.level1CacCount == 18)
		{
			score = buttonManagerScript.scorePoints;
			resultCanvasManScript.results.gameObject.SetActive(true);
			resultCanvasManScript.Stars(score);
			if (score > PlayerPrefs.GetFloat(sceneName + "Star1"))
			{
				// A score above the first star threshold unlocks the next level's key, which
				// LevelManager reads as "Level" plus the button text.
				PlayerPrefs.SetInt("Level2",1);
			}
			if (score > PlayerPrefs.GetFloat(sceneName + "Score"))
			{
				// Stars gets the unrounded score; only the saved best is rounded.
				score = Mathf.Round(score);
				PlayerPrefs.SetFloat(sceneName + "Score", score);
			}
		}

		if (timerScript.maxTime <= 0)
		{
			score = buttonManagerScript.scorePoints;
			resultCanvasManScript.results.gameObject.SetActive(true);
			resultCanvasManScript.Stars(score);
			// The timeout path rounds before comparing, so 123.6 is stored as 124. It does not
			// unlock the next level.
			score = Mathf.Round(score);
			if (score > PlayerPrefs.GetFloat(sceneName + "Score"))
			{
				PlayerPrefs.SetFloat(sceneName + "Score", score);
			}
		}
	}

}
