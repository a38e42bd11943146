/*
 * Starts a level from a UI button: it unpauses time, plays the start sound, then after one second
 * sets the levelStart flag and hides the start image. Timer and accelometerMove poll that flag
 * before counting down or moving. The looping engine sound begins three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour {

    public Text startext;
    public Image startImage;
    public Button LevelStartCountButton;
    public AudioSource startEngine, engine;
    public bool levelStart;

    IEnumerator Count()
    {
        startEngine.Play();
        // WaitForSeconds runs on scaled time, so this delay only ends because countStart first set
        // timeScale to 1.
        yield return new WaitForSeconds(1.0f);
        // This flag is what Timer and accelometerMove poll before counting down or accepting
        // input.
        levelStart = true;

        startImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(3.0f);
        engine.Play();
    }

    public void countStart()
    {
        // Restoring the time scale before the coroutine starts lets its waits finish even if the
        // game was paused at 0.
        Time.timeScale = 1;

        StartCoroutine (Count());
    }

}
