/*
 * Ends level 5 when the timer runs out: it shows the results canvas, awards stars, unlocks level 6
 * only if the first star was earned, and saves the best score. Unlike the level 4 manager, all
 * PlayerPrefs keys are built from GameManager.activeSceneName. ResultCanvasManager, however, reads
 * the star thresholds under SceneManager's active scene name, so both names must agree for the
 * stars to match these thresholds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level5Manager : MonoBehaviour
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
        // The scene name must be read before Start builds any PlayerPrefs key from it.
        sceneName = GameManager.activeSceneName;

        timerScript = GameObject.Find("TimerManager").GetComponent<Timer>();
        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

        resultCanvasManScript = GameObject.Find("ResultCanvas").GetComponent<ResultCanvasManager>();

        // The Inspector thresholds are written on every load, so changing them in the scene takes
        // effect the next time it starts.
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
        // Timer holds maxTime at 0 after expiry, so these steps repeat every frame from then on.
        if (timerScript.maxTime <= 0)
        {
            score = buttonManagerScript.scorePoints;
            resultCanvasManScript.results.gameObject.SetActive(true);
            resultCanvasManScript.Stars(score);

            // The comparison is strict: with a Star1 threshold of 500, a score of exactly 500 does
            // not unlock Level6, but 501 does.
            if (score > PlayerPrefs.GetFloat(sceneName + "Star1"))
            {
                PlayerPrefs.SetInt("Level6", 1);
            }
            // Best score per scene, stored under the scene name plus "Score", and only ever
            // raised.
            if (score > PlayerPrefs.GetFloat(sceneName + "Score"))
            {
                PlayerPrefs.SetFloat(sceneName + "Score", score);
            }
        }
    }

}
