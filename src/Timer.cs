/*
 * Counts down a level's time limit once the start sequence has set levelStart. It shows the
 * remaining time and, when it runs out, stops the bulldozer and clamps the time at exactly zero.
 * The level managers poll maxTime for that zero to trigger the results.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{

    public float maxTime;


    public accelometerMove accelometerMoveScript;
    public Image TimeEnd;

    public Text timerText;

    public LevelStart levelStartScript;

    public bool timeOn;

    void Start()
    {

        levelStartScript = GameObject.Find("StartCanvas").GetComponent <LevelStart>();


        accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();

        timeOn = true;

        // This runs on every level load, so opening any level marks Level2 as unlocked.
        PlayerPrefs.SetInt("Level2", 1);
        PlayerPrefs.SetInt("Level1score", 100001);
    }


    void Update()
    {

        if (levelStartScript.levelStart)
        {
            // Once maxTime is 0 this branch still runs, but the clamp below keeps it at 0.
            if (maxTime >= 0)
            {
                if (timeOn == true)
                {
                    maxTime -= Time.deltaTime;
                }

                // Rounding to hundredths keeps the displayed time short: 12.347 becomes 12.35.
                timerText.text = "Time: " + Mathf.Round(maxTime * 100f) / 100f;
            }
            if (maxTime <= 0)
            {
                accelometerMoveScript.canMove = false;

                // Clamping to exactly 0 is what lets the level 6 manager's equality check fire.
                maxTime = 0.0f;

                timerText.text = "Time: " + maxTime;
            }


        }

    }
}
