/*
 * Drives the end of level 4 by polling the timer, then shows results, awards stars, unlocks the
 * next level and keeps the best score. Start finds the scene's Timer, ButtonManager and
 * ResultCanvasManager by object name and writes this level's star thresholds into PlayerPrefs, so
 * that ResultCanvasManager.Stars can read them later. Update then waits for the timer to reach
 * zero. From then on it repeats the same result steps every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level4Manager : MonoBehaviour
{
    public Timer timerScript;
    public Image bombTape;
    public ButtonManager buttonManagerScript;
    public ResultCanvasManager resultCanvasManScript;

    public float score;
    public float star1Score;
    public float star2Score;
    public float star3Score;


    // Use this for initialization
    void Start()
    {
        timerScript = GameObject.Find("TimerManager").GetComponent<Timer>();
        buttonManagerScript = GameObject.Find("ButtonManager").GetComponent<ButtonManager>();

        resultCanvasManScript = GameObject.Find("ResultCanvas").GetComponent<ResultCanvasManager>();

        // ResultCanvasManager.Stars reads these thresholds under the active scene's name plus
        // "Star1" to "Star3". The fixed "Level4" prefix therefore only lines up when the scene is
        // named Level4.
        PlayerPrefs.SetFloat("Level4Star1", star1Score);
        PlayerPrefs.SetFloat("Level4Star2", star2Score);
        PlayerPrefs.SetFloat("Level4Star3", star3Score);

        bombTape = GameObject.Find("BombTape").GetComponent<Image>();
        bombTape.gameObject.SetActive(true);

        // The tape image is shown here and the ButtonManager flag is cleared. Any other use of
        // them belongs to ButtonManager.
        buttonManagerScript.bombTape = false;


    }

    // Update is called once per frame
    void Update()
    {
        // Timer clamps maxTime to 0 once it runs out, so this branch runs on every frame after the
        // time is up, not only once.
        if (timerScript.maxTime <= 0)
        {
            score = buttonManagerScript.scorePoints;
            resultCanvasManScript.results.gameObject.SetActive(true);
            resultCanvasManScript.Stars(score);
            // Level 5 is unlocked only when the score beats the first star threshold.
            if (score > PlayerPrefs.GetFloat("Level4Star1"))
            {
                PlayerPrefs.SetInt("Level5", 1);
            }

            // The saved best defaults to 0, so any positive first score is stored.
            if (score > PlayerPrefs.GetFloat("Level4Score"))
            {
                PlayerPrefs.SetFloat("Level4Score", score);
            }


        }
    }

}
