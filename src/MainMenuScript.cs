/*
 * Main menu button handlers: they show or hide the credits image, load the LevelSelection scene,
 * or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

    public Image creditsImage;

    public void Credits()
    {
        creditsImage.gameObject.SetActive(true);
    }

    public void Play()
    {
        SceneManager.LoadScene("LevelSelection");
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Back()
    {
        // This only hides the image opened by Credits; the scene does not change.
        creditsImage.gameObject.SetActive(false);
    }
}
