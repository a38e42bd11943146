/*
 * Runs the driving screen's on-screen controls and HUD. Button handlers set public flags (thrust,
 * brake, carry, bomb, boostOn) and fire Animator triggers. Destruction reads bomb and adds to
 * scorePoints, and Goal sets thrust and opens the menu. Start must run before any handler, because
 * components() fills every reference by looking up scene objects by name. Each frame, Update
 * rounds the bulldozer's speed values, starts the reverse sound when braking slowly, and copies
 * scorePoints into the score text. The menu and gyro handlers swap which HUD objects are shown and
 * pause or resume play through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class ButtonManager : MonoBehaviour
{
	/// <summary>
	/// Set by the thrust pedal or the boost button. The pointer-up handlers clear it only when
	/// boost is not held, and BoostButtonOff clears it only when the pedal is not held, so
	/// releasing one input keeps thrust while the other is down.
	/// </summary>
	public bool thrust;
	public bool brake;
	public bool carry;
	/// <summary>
	/// Gate for bombButton; while false, pressing the bomb button does nothing. The level managers
	/// set it to false in their Start.
	/// </summary>
	public bool bombTape = false;
	public gyroCamera gyroCameraScript;
	public accelometerMove accelometerMoveScript;
	public CameraFollow cameraFollowScript;
	public Text scoreText;
	public Camera cameraobject;
	/// <summary>
	/// Running score as a float, increased by Destruction each time an object breaks; Update shows
	/// its truncated value.
	/// </summary>
	public float scorePoints;
	public float FPS;
	public int score;
	/// <summary>
	/// Seconds that bomb stays true after a press, passed to bombCountdown.
	/// </summary>
	public int bombTime;
	public Canvas countCanvas;
	public Canvas procentCanvas;
	public string currentSceneName;
	public bool bomb;
	public GameObject thrust_brake_buttons;
	public GameObject text_meters;
	public Image inGameMenuImage;
	public Button bombBut;
	public Button bladeBut;
	public Button menuButton;
	public AudioSource explosionSound;
	public AudioSource reverse;
	public AudioSource bladeSound;
	public Animator blade;
	public Animator thrustPedal;
	public Animator brakePedal;
	public Animator boostbutton;
	public Animator bladeSwitch;
	public Animator bombButanim;
	public bool boostOn;
	public bool raised;
	public bool pressingBoost;
	public bool pressingPedal;
	public bool gyroOn;



	void Start()
	{
		components();

		// Keeps the device screen from dimming while the player steers by touch and tilt.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		carry = true;
		activeScene();
		// Publishes the scene name through a static so other scripts, such as the level managers,
		// can build their PlayerPrefs keys from it.
		GameManager.activeSceneName = currentSceneName;

	}

	void Update()
	{
		// Rounds to two decimals: 3.14159 becomes 314.159, then rounds to 314, then gives 3.14.
		accelometerMoveScript.currentspeed = Mathf.Round(accelometerMoveScript.currentspeed*100)/100;
		accelometerMoveScript.MoveForce = Mathf.Round(accelometerMoveScript.MoveForce * 100) / 100;
		// A negative force, which comes from reversing, is replaced by the current speed.
		if(accelometerMoveScript.MoveForce < 0)
		{
			accelometerMoveScript.MoveForce = accelometerMoveScript.currentspeed;
		}

		// The isPlaying check stops the clip from restarting every frame; pointerUpBrakeMove
		// pauses it when the brake is released.
		if (accelometerMoveScript.MoveForce < 5 && brake == true && reverse.isPlaying == false)
		{
			Debug.Log("reverse");
			reverse.Play();
		}

		// The int cast drops the fraction, so 12.9 points shows as 12.
		score = (int)scorePoints;
		scoreText.text = "Score: " + score;
	}

	/// <summary>
	/// Clears thrust so the bulldozer is not driving when play resumes. It hides the HUD and
	/// freezes time; the count and percent canvases are optional and skipped when unassigned.
	/// </summary>
	public void inGameMenu()
	{
		thrust = false;
		thrust_brake_buttons.SetActive(false);
		bombBut.gameObject.SetActive(false);
		bladeBut.gameObject.SetActive(false);
		inGameMenuImage.gameObject.SetActive(true);
		text_meters.SetActive(false);
		menuButton.gameObject.SetActive(false);
		if (countCanvas != null)
		{
			countCanvas.gameObject.SetActive(false);
		}

		if(procentCanvas != null)
		{
			procentCanvas.gameObject.SetActive(false);
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Reverses inGameMenu and restores normal time. thrust stays false until a pedal or boost is
	/// pressed again.
	/// </summary>
	public void inGameMenuExit()
	{
		thrust_brake_buttons.SetActive(true);
		bombBut.gameObject.SetActive(true);
		bladeBut.gameObject.SetActive(true);
		inGameMenuImage.gameObject.SetActive(false);
		text_meters.SetActive(true);
		menuButton.gameObject.SetActive(true);
		if (countCanvas != null)
		{
			countCanvas.gameObject.SetActive(true);
		}

		if (procentCanvas != null)
		{
			procentCanvas.gameObject.SetActive(true);
		}
		Time.timeScale = 1f;
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void LevelSelect()
	{
		SceneManager.LoadScene("LevelSelection");
		// Time.timeScale is global and is kept across scene loads, so it must be reset here or the
		// level-select scene would stay frozen.
		Time.timeScale = 1f;
	}
	public void ReloadScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		// The static counters survive the scene load, so they are zeroed here. The reloaded
		// scene's Destruction objects count themselves again in their Start.
		GameManager.destructionObjectCount = 0;
		GameManager.destructionobjectCurrent = 0;
	}

	/// <summary>
	/// Toggles a free-look gyro camera. Turning it on needs gyroscope support; when that is missing
	/// and gyroOn is false, neither branch runs and nothing changes.
	/// </summary>
	public void gyroButton()
	{
		if (gyroOn == false && SystemInfo.supportsGyroscope == true)
		{
			text_meters.SetActive(false);
			thrust_brake_buttons.SetActive(false);
			bombBut.gameObject.SetActive(true);
			bladeBut.gameObject.SetActive(true);
			inGameMenuImage.gameObject.SetActive(false);
			// Following is turned off and driving is blocked so the gyro script alone controls the
			// camera; time is then frozen.
			cameraobject.GetComponent<CameraFollow>().enabled = false;
			gyroCameraScript.gyroActivate = true;
			accelometerMoveScript.canMove = false;
			gyroCameraScript.gyroEna();
			menuButton.gameObject.SetActive(false);
			gyroOn = true;
			Time.timeScale = 0f;
		}
		else if (gyroOn == true)
		{
			bombBut.gameObject.SetActive(true);
			bladeBut.gameObject.SetActive(true);
			inGameMenuImage.gameObject.SetActive(false);
			gyroCameraScript.gyroActivate = false;
			accelometerMoveScript.canMove = true;
			// startposition puts the camera back under its container with its starting rotation
			// before camFollow moves it toward the bulldozer.
			cameraFollowScript.startposition();
			cameraFollowScript.camFollow();
			cameraobject.GetComponent<CameraFollow>().enabled = true;
			thrust_brake_buttons.SetActive(true);
			text_meters.SetActive(true);
			menuButton.gameObject.SetActive(true);
			gyroOn = false;
			// Ends by opening the in-game menu, so play stays paused until inGameMenuExit is
			// called.
			inGameMenu();
		}

	}

	/// <summary>
	/// Release of the thrust pedal; it also clears brake.
	/// </summary>
	public void pointerUpMoving()
	{
		pressingPedal = false;
		if (pressingBoost == false)
		{
			thrust = false;
		}
		brake = false;
		thrustPedal.SetTrigger("BrakePedalUp");

	}

	public void pointerUpBrakeMove()
	{
		reverse.Pause();
		if (pressingBoost == false)
		{
			thrust = false;
		}
		brake = false;
		brakePedal.SetTrigger("BrakePedalUp");
	}

	/// <summary>
	/// Thrust starts only when brake is not held, so holding the brake overrides the pedal (but not
	/// the boost button).
	/// </summary>
	public void thrustMove()
	{
		pressingPedal = true;
		if (brake == false)
		{
			thrust = true;

		}
		thrustPedal.SetTrigger("BrakePedalDown");
	}

	public void brakeMove()
	{
		brake = true;
		brakePedal.SetTrigger("BrakePedalDown");
	}

	/// <summary>
	/// Boost sets thrust without checking brake.
	/// </summary>
	public void BoostButtonOn()
	{
		pressingBoost = true;
		boostbutton.SetTrigger("Down");
		thrust = true;
		boostOn = true;
	}

	public void BoostButtonOff()
	{
		pressingBoost = false;
		boostbutton.SetTrigger("Up");
		boostOn = false;
		if (pressingPedal == false)
		{
			thrust = false;
		}
	}

	/// <summary>
	/// Toggles the blade. carry is always the opposite of raised; Start sets carry true to match
	/// the default raised == false.
	/// </summary>
	public void bladeRaise()
	{
		if (raised == false)
		{
			bladeSound.Play();
			blade.SetTrigger("BladeUp");
			bladeSwitch.SetTrigger("Down");
			raised = true;
			carry = false;
		}
		else if (raised == true)
		{
			bladeSound.Play();
			blade.SetTrigger("BladeDown");
			bladeSwitch.SetTrigger("Up");
			raised = false;
			carry = true;
		}

	}

	/// <summary>
	/// Each press while bombTape is true starts another countdown. Since all countdowns last
	/// bombTime, bomb turns false bombTime seconds after the earliest pending press.
	/// </summary>
	public void bombButton()
	{
		if (bombTape == true)
		{
			bombButanim.SetTrigger("Down");
			bomb = true;
			explosionSound.Play();
			StartCoroutine(bombCountdown(bombTime));
		}
	}
	IEnumerator bombCountdown(int seconds)
	{
		// WaitForSeconds runs on scaled time, so the countdown halts while timeScale is 0 in the
		// menu.
		yield return new WaitForSeconds(seconds);
		bomb = false;
	}

	/// <summary>
	/// Each lookup needs a scene object with that exact name. GameObject.Find returns null for a
	/// missing name, and the following GetComponent call then throws. "Blade" and "Bomb" must each
	/// carry both a Button and an Animator.
	/// </summary>
	void components()
	{
		cameraobject = GameObject.Find("Main Camera").GetComponent<Camera>();
		gyroCameraScript = GameObject.Find("Main Camera").GetComponent<gyroCamera>();
		accelometerMoveScript = GameObject.Find("Bulldozer").GetComponent<accelometerMove>();
		cameraFollowScript = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
		scoreText = GameObject.Find("Score").GetComponent<Text>();
		thrust_brake_buttons = GameObject.Find("thrust_brake");
		text_meters = GameObject.Find("text_meters");
		bombBut = GameObject.Find("Bomb").GetComponent<Button>();
		bladeBut = GameObject.Find("Blade").GetComponent<Button>();
		explosionSound = GameObject.Find("Explosive").GetComponent<AudioSource>();
		reverse = GameObject.Find("Reverse").GetComponent<AudioSource>();
		blade = GameObject.Find("blade").GetComponent<Animator>();
		thrustPedal = GameObject.Find("Thrust").GetComponent<Animator>();
		brakePedal = GameObject.Find("Brake").GetComponent<Animator>();
		boostbutton = GameObject.Find("Boost").GetComponent<Animator>();
		bladeSwitch = GameObject.Find("Blade").GetComponent<Animator>();
		bombButanim = GameObject.Find("Bomb").GetComponent<Animator>();
		menuButton = GameObject.Find("InGameMenu").GetComponent<Button>();

	}

	void activeScene()
	{
		currentSceneName = SceneManager.GetActiveScene().name;

	}



}
