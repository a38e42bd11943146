/*
 * Ends level 6 in the same way as the level 5 manager: it stores the star thresholds on start and,
 * once time is up, shows results, unlocks Level7 above the first star threshold and keeps the best
 * score. Keys are built from GameManager.activeSceneName, while ResultCanvasManager reads
 * thresholds under the active scene's own name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level6Manager : MonoBehaviour
{
    public Timer timerScript;
    public Image bombTape;
    public ButtonManager buttonManagerScript;
    public ResultCanvasManager resultCanvasManScript;

    public float score;
    public float star1Score;
    public float star2Score;
    public float star3Score;

    private string sceneName;
    // Use this for initialization
    void Start()
    {
        sceneName = GameManager.activeSceneName;
        timerScript = GameObject.Find("TimerManager").GetComponent<Timer>();
        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

        resultCanvasManScript = GameObject.Find("ResultCanvas").GetComponent<ResultCanvasManager>();

        // These must be written before Stars is ever called, which Start guarantees because
        // results only appear after the timer has run.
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
        // An exact comparison works here because Timer sets maxTime to exactly 0.0f once it would
        // go below zero, rather than leaving a small negative value.
        if (timerScript.maxTime == 0)
        {
            score = buttonManagerScript.scorePoints;
            resultCanvasManScript.results.gameObject.SetActive(true);
            resultCanvasManScript.Stars(score);

            // A score must be strictly above the first star threshold to unlock Level7.
            if (score > PlayerPrefs.GetFloat(sceneName + "Star1"))
            {
                PlayerPrefs.SetInt("Level7", 1);
            }
            // Only a higher score replaces the stored best, so replays can never lower it.
            if (score > PlayerPrefs.GetFloat(sceneName + "Score"))
            {
                PlayerPrefs.SetFloat(sceneName + "Score", score);
            }
        }
    }

}
