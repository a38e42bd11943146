/*
 * Builds the level-select grid from the inspector's levelList. For each entry it creates a button,
 * shows the saved best score, wires a click that loads the scene "Level" plus the button text, and
 * applies unlock state and stars from PlayerPrefs. After the loop, saveAll seeds the unlock keys
 * from the inspector values, but only when "Level1" has never been saved. Start also zeroes
 * GameManager's destruction counters. Other public methods quit, return to the menu, clear all
 * prefs or show an ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;


public class LevelManager : MonoBehaviour
{
	[Serializable]
	public class Level
	{
		public string levelText;
		public int unLocked;
		public bool isInteractable;
		public Button.ButtonClickedEvent OnClickEvent;

	}

	public Transform grid;
	public GameObject levelButton;
	public ArrayList score1;

	public List<Level> levelList;


	void Start()
	{
		FillList();
		GameManager.destructionObjectCount = 0;
		GameManager.destructionobjectCurrent = 0;
	}

	void FillList()
	{
		foreach (Level level in levelList)
		{
			GameObject newButton = Instantiate(levelButton);
			
			LevelButton levelButtonScript = newButton.GetComponent<LevelButton>();
			levelButtonScript.levelText.text = level.levelText;
			// With levelText "2", the keys are "Level2Score", "Level2" and "Level2Star1" through
			// "Level2Star3". A score of 0 (never saved) leaves the score text empty.
			if (PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text+"Score") != 0)
			{
				levelButtonScript.scoreText.text = ""+(int)PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Score");
			}
			// levelButtonScript is declared inside the loop body, so each lambda captures its own
			// button and loads its own level.
			levelButtonScript.GetComponent<Button>().onClick.AddListener(() => loadLevel("Level" + levelButtonScript.levelText.text));
			// A saved 1 unlocks the level; any other value keeps the inspector's unLocked and
			// isInteractable.
			if (PlayerPrefs.GetInt("Level" + levelButtonScript.levelText.text) == 1)
			{
				level.unLocked = 1;
				level.isInteractable = true;
			}
			levelButtonScript.unlocked = level.unLocked;
			levelButtonScript.GetComponent<Button>().interactable = level.isInteractable;
			// Stars need a strictly greater score, so a level that was never played (score 0,
			// thresholds unset and read as 0) shows none.
			if (PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Score") > PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Star1"))
			{
				levelButtonScript.star1.SetActive(true);
			}
			if (PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Score") > PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Star2"))
			{
				levelButtonScript.star2.SetActive(true);
			}
			if (PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Score") > PlayerPrefs.GetFloat("Level" + levelButtonScript.levelText.text + "Star3"))
			{
				levelButtonScript.star3.SetActive(true);
			}
			// Passing false keeps the prefab's local layout values instead of its world position.
			newButton.transform.SetParent(grid, false);
		}

		saveAll();
	}
	void loadLevel(string levelName)
	{
		SceneManager.LoadScene(levelName);

	}

	void saveAll()
	{
		// Seeding happens only once: after the first run "Level1" exists and nothing is written.
		// deletePref removes it, so the next visit seeds again.
		if(PlayerPrefs.HasKey("Level1"))
		{
		}
		else
		{
			// Buttons are found by the "LevelButton" tag, so the prefab must carry it or nothing
			// is saved.
			GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("LevelButton");
			foreach (GameObject lvlButton in levelButtons)
			{
				LevelButton saveButton = lvlButton.GetComponent<LevelButton>();
				PlayerPrefs.SetInt("Level" + saveButton.levelText.text, saveButton.unlocked);
			}
		}
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void ToMenu()
	{
		SceneManager.LoadScene("MainMenu");
	}

	public void deletePref()
	{
		PlayerPrefs.DeleteAll();
	}

	public void adTest()
	{
		// Shows an ad only when the Advertisement API reports one is ready; otherwise the call
		// does nothing.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}

	}
}
