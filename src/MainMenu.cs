/*
 * Main menu button handlers: load the level-select scene, quit the app, and show or hide the
 * credits image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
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
		creditsImage.gameObject.SetActive(false);
	}

}
