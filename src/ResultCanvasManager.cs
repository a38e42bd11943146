/*
 * Manages the end-of-level results panel. Level managers call Stars with the final score, and each
 * star turns on if the score beats the threshold saved in PlayerPrefs under the active scene name.
 * Once the results image is active, Update hides the gameplay canvases and stops the bulldozer.
 * The buttons either return to level selection, showing an ad if one is ready, or reload the scene
 * after clearing GameManager's static destruction counters.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class ResultCanvasManager : MonoBehaviour
{
    public GameObject star1, star2, star3;

    public Image results;

    public accelometerMove accelometerMoveScript;
    public GameManager gameManagerScript;
    public Canvas UIcanvas; 
    public Canvas  procentCanvas;

    public Text ResultScore;


   public string scenename;
    Scene scene;






    // Use this for initialization
    void Start()
    {       
        accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
      
        // The scene name is captured once here and used as the prefix for the star threshold keys.
        scene = SceneManager.GetActiveScene();
        scenename = scene.name;

    }

    // Update is called once per frame
    void Update()
    {
        // Checking every frame lets whoever activates the results image also freeze the game,
        // without a separate call.
        if (results.isActiveAndEnabled == true)
        {
            UIcanvas.gameObject.SetActive(false);
            // accelometerMove skips all its physics input while TimerCanMove is false.
            accelometerMoveScript.TimerCanMove = false;
            // Not every level has a percentage canvas, so this field may be left unassigned.
            if (procentCanvas != null)
            {
                procentCanvas.gameObject.SetActive(false);
            }
        }
    }
    public void Stars(float score)
    {
        // Converting to int drops the decimals, so 1234.9 is shown as 1234.
        ResultScore.text = "" + (int)score;


        // Each star is checked independently and only turned on here, never off: with thresholds
        // 100, 200 and 300, a score of 250 lights star1 and star2.
        if (score > PlayerPrefs.GetFloat(scenename + "Star1"))
        {
            star1.SetActive(true);


        }
        if (score > PlayerPrefs.GetFloat(scenename + "Star2"))
        {
            star2.SetActive(true);



        }
        if (score > PlayerPrefs.GetFloat(scenename + "Star3"))
        {
            star3.SetActive(true);



        }
    }
    public void LevelSelect()
    {
        // The scene change happens whether or not an ad was shown.
        if (Advertisement.IsReady ())
        {
            Advertisement.Show();
        }
        SceneManager.LoadScene("LevelSelection");
    }
    public void ReloadScene()
    {
        // These counters are static, so they survive the scene reload and must be reset before it.
        GameManager.destructionobjectCurrent = 0;
        GameManager.destructionObjectCount = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
