/*
 * Drives the flow of a 130-level game as a singleton kept across scenes. Assigning Level or
 * TotalBallCount runs side effects chosen by activeLevel, which start coroutines that swap level
 * objects, reset their balls and play transitions. For that reason activeLevel must be set before
 * Level is assigned. Start caches each ball's position and scale, and every reset loop restores
 * from that cache. Restart counts retries to schedule interstitials and rewarded-video offers, and
 * the last level ends in the credits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// The single live instance; Awake destroys any later copy.
	/// </summary>
	public static GameManager instance;

	public delegate void RestartHandler();
	/// <summary>
	/// Restart and GoogleInterstitial invoke this after resetting balls, so a subscriber must be
	/// attached before either runs.
	/// </summary>
	public event RestartHandler restartHandler;
	 
	public int levelCount;
	/// <summary>
	/// Reaching the current level's active-object count completes the level. Below 130 it sets
	/// activeLevel to NextLevel before incrementing Level, so the setter runs its advance branch.
	/// At 130 it switches to TutorialLevel and starts NextLevel, which takes its credits branch.
	/// Example: level 3 with 4 active objects advances to 4 when the count is set to 4.
	/// </summary>
	public int TotalBallCount {  
		get {return totalBallCount; }
		set {
			totalBallCount = value;
			if (totalBallCount == LevelandGameObjects [Level - 1].activeObjects.Length && Level < 130) {
				activeLevel = LevelTypes.NextLevel;
				Level++;
			} 
			else if(totalBallCount == LevelandGameObjects [Level-1].activeObjects.Length && Level == 130) {
				activeLevel = LevelTypes.TutorialLevel;

				SoundManager.instance.PlaySingle(6);
				StopCoroutine ("NextLevel");
				StartCoroutine ("NextLevel");
			}
		}
	}
	public bool shoot;
	/// <summary>
	/// The NextLevel branch plays the level-up sound and restarts the NextLevel coroutine. It also
	/// raises the saved Level key when exceeded and reports it to LevelController. The UI branches
	/// start Next or Back instead. Nothing is clamped, and the value indexes LevelandGameObjects as
	/// Level-1, so callers keep it within 1 to 130.
	/// </summary>
	public int Level {get{return level; } 
		set {	level = value; 
				if (activeLevel == LevelTypes.NextLevel) {
					SoundManager.instance.PlaySingle (6);
					adsCount = 0;
					StopCoroutine ("NextLevel");
					StartCoroutine ("NextLevel");
					if (Level > PlayerPrefs.GetInt ("Level", 0)) {
						PlayerPrefs.SetInt ("Level", Level);
					}
					LevelController.instance.ReportScore(PlayerPrefs.GetInt ("Level", 0));
					LevelController.instance.CheckIfThereAreAnyUnlockedAchievements (PlayerPrefs.GetInt ("Level", 0));
					shoot = true;
				} else if (activeLevel == LevelTypes.BackLevelUI){
					adsCount = 0;
					StopCoroutine ("Back");
					StartCoroutine ("Back");
					if (Level == 1) {
						firstTutorialActive = true;
					}
				} else if (activeLevel == LevelTypes.NextLevelUI){
					adsCount = 0;
					StopCoroutine ("Next");
					StartCoroutine ("Next");
					if (Level > PlayerPrefs.GetInt ("Level", 0)) {
						PlayerPrefs.SetInt ("Level", Level);
					}
				} else if (activeLevel == LevelTypes.MainMenu) {
					// Seeds the saved level only on first run, while the stored value is still 0.
					if (PlayerPrefs.GetInt ("Level", 0) == 0) {
						PlayerPrefs.SetInt ("Level", Level);
					}
				}

				// The back arrow is dimmed to half alpha at level 1. The forward arrow is full
				// white only while a higher level is saved: saved 10 and Level 7 gives white,
				// while Level 10 dims it.
				if (Level == 1) {
					udBackIMG.color = new Color (1, 1, 1, .5f);
					secondTutorialActive = false;
					firstTutorialActive = true;
				} else {
					udBackIMG.color = Color.white;
				}
				if (PlayerPrefs.GetInt ("Level", 0) > Level) {
					udForwardIMG.color = Color.white;
				} else {
					udForwardIMG.color = new Color (1, 1, 1, .5f);
				}

				// Reaching level 2 ends the level-1 tutorial by hiding the hand and cursors.
				if (Level == 2) {
					tutorialHandGO.SetActive(false);
					tutorialCursorParent.SetActive (false);
					secondBallActive = false;
					secondTutorialActive = false;
				}
		}
	}

	public GameObject tutorialCursorParent, tutorialHandGO;
	public GameObject[] tutorialCursors;
	public GameObject aimParentCursor;
	public GameObject[] aimCursors;
	/// <summary>
	/// Update grows this at 2.5 units per second and wraps it to 0 at the end of each sweep.
	/// </summary>
	private float cursorDistance;
	private bool cursorBool;

	//Tutorial
	public bool firstBallActive;
	/// <summary>
	/// Update shows the first hint while firstTutorialActive is set and firstBallActive is not. The
	/// second hint shows only once firstTutorialActive is cleared, secondTutorialActive is set and
	/// secondBallActive is not.
	/// </summary>
	public bool secondBallActive;
	public bool firstTutorialActive = true;
	public bool secondTutorialActive;

	public Animator levelUpCountAnim;
	public Animator levelUpBGAnim;

	public Animator startTransition;
	public Animator tutorialHand;

	public Text levelUpText;

	public Text mmLevel;
	public Text udLevelTxt;

	public GameObject mainMenu, upDown, rightUpButtons, advertisment, restartButton;
	public Image udBackIMG, udForwardIMG;
	public Button mmTriangle, mmMenu;

	public LevelTypes activeLevel;

	public int totalBallCount;
	/// <summary>
	/// Restarts since the last level change or ad. The NextLevel, BackLevelUI and NextLevelUI
	/// branches of the Level setter reset it.
	/// </summary>
	public int adsCount;
	public int adsRemoved;
	/// <summary>
	/// Awake loads this from PlayerPrefs, falling back to the Inspector value; at 0 no
	/// rewarded-video offer is made.
	/// </summary>
	public int advertisingCount;

	public bool activeMenu;

	/// <summary>
	/// Per-level data indexed by Level-1; Start fills positions and scales from each entry's active
	/// objects.
	/// </summary>
	public GameObjectInLevels[] LevelandGameObjects;

	private int level;
	private void Awake () {
		adsRemoved = PlayerPrefs.GetInt ("adsRemoved", 0);
		advertisingCount = PlayerPrefs.GetInt ("advertisingCount", advertisingCount);

		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	void Start () {
		if (adsRemoved == 1) {
			advertisment.SetActive (false);
		}
		activeLevel = LevelTypes.MainMenu;
		upDown.SetActive (false);
		rightUpButtons.SetActive (false);

		// On first run the saved level is 0. Incrementing Level to 1 lets the setter's MainMenu
		// branch save 1, so the next line loads 1.
		if (PlayerPrefs.GetInt ("Level", 0) == 0) {
			Level++;
		}
		Level = PlayerPrefs.GetInt ("Level", 0);
		mmLevel.text = "Level " + PlayerPrefs.GetInt ("Level", 0).ToString ();

		// These snapshots are copied back by every reset loop, so this must run before any level
		// is reset.
		for (int i = 0; i < LevelandGameObjects.Length; i++) {
			LevelandGameObjects [i].positions = new Vector3[LevelandGameObjects [i].activeObjects.Length]; 
			LevelandGameObjects [i].scales  = new Vector3[LevelandGameObjects [i].activeObjects.Length]; 
			for (int j = 0; j < LevelandGameObjects [i].activeObjects.Length; j++) {
				LevelandGameObjects [i].positions [j] = LevelandGameObjects [i].activeObjects [j].transform.position;
				LevelandGameObjects [i].scales [j] = LevelandGameObjects [i].activeObjects [j].transform.localScale;
			}
		}

	}

	/// <summary>
	/// Animates the level-1 hints only in the UI-navigation and tutorial states, and quits from the
	/// main menu on Escape.
	/// </summary>
	void Update () {
		if (Level == 1) {
			if (activeLevel == LevelTypes.NextLevelUI || activeLevel == LevelTypes.BackLevelUI || activeLevel == LevelTypes.TutorialLevel) {
				if (firstTutorialActive) {
					if (!firstBallActive) {
						if (!tutorialCursorParent.activeSelf) {
							tutorialHandGO.SetActive (true);
							tutorialCursorParent.SetActive (true);
							tutorialCursorParent.transform.position = new Vector3 (1, 3, 0);
							tutorialCursorParent.transform.eulerAngles = new Vector3 (0, 0, 180);
							tutorialHand.SetBool ("HandAction01", true);
						}
						// Dot i sits at cursorDistance * i / 15, so at distance 3.0 dot 5 is 1.0
						// away. A sweep of 3.4 units at 2.5 per second lasts about 1.36 seconds.
						if (cursorDistance >= 0 && cursorDistance < 3.4f) {
							cursorDistance += Time.deltaTime * 2.5f;
							for (int i = 0; i < tutorialCursors.Length; i++) {
								tutorialCursors [i].transform.localPosition = -tutorialCursorParent.transform.right * cursorDistance * i / 15;
							}
						} else if(cursorDistance >= 3.4f){
							cursorDistance = 0;
						}

					}else {
						cursorDistance = 0;
						tutorialCursorParent.SetActive (false);
					}
				}else if(secondTutorialActive){
					if (!secondBallActive) {
						if (!tutorialCursorParent.activeSelf) {
							tutorialHandGO.SetActive (true);
							tutorialCursorParent.SetActive (true);
							tutorialHand.SetBool ("HandAction02", true);
							tutorialCursorParent.transform.position = new Vector3 (-1, 3, 0);
							tutorialCursorParent.transform.eulerAngles = new Vector3 (0, 0, 288);
						}
						// Same sweep for the second hint, 4.5 units long (about 1.8 seconds),
						// along the parent's local x axis.
						if (cursorDistance >= 0 && cursorDistance < 4.5f) {
							cursorDistance += Time.deltaTime * 2.5f;
							for (int i = 0; i < tutorialCursors.Length; i++) {
								tutorialCursors [i].transform.localPosition = Vector3.right * cursorDistance * i / 15;
							}
						} else if(cursorDistance >= 4.5f){
							cursorDistance = 0;
						}

					}else {
						cursorDistance = 0;
						tutorialCursorParent.SetActive (false);
					}
				}
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (activeLevel == LevelTypes.MainMenu) {
				GoogleAnalyticsV3.instance.LogEvent ("game","exitTime", "exitTimeLabel", (int) Time.fixedTime);
				Application.Quit ();
			}
		}
	}

	/// <summary>
	/// Callers set activeLevel first, since the Level changes below run the setter's branch for it.
	/// </summary>
	public void LevelSwitch (LevelTypes _activeLevel) {

		switch (_activeLevel) {
		case LevelTypes.MainMenu:
			startTransition.SetTrigger ("transition");
			mmMenu.interactable = false;
			if (GoogleAnalyticsV3.instance) {	
				GoogleAnalyticsV3.instance.LogScreen("MainMenu");
			}

				StopCoroutine ("MainMenuCoroutine");
				StartCoroutine ("MainMenuCoroutine");
				
			break;

		case LevelTypes.StartGame:
			startTransition.SetTrigger ("transition");
			UIManager.instance.advertisingDownText.text = advertisingCount.ToString ();

			// Fires the bottom group's trigger only while its animator is in BottomGRP_Up.
			if (UIManager.instance.bottomGRP.GetCurrentAnimatorStateInfo(0).IsName("BottomGRP_Up")) {
				UIManager.instance.BottomGRP ();
			}
			// No setter branch matches StartGame, so this only loads the saved level and refreshes
			// the arrow tints.
			Level = PlayerPrefs.GetInt ("Level", 0);

			udLevelTxt.text = Level.ToString () + " / 130";
			mmTriangle.interactable = false;

				StopCoroutine ("StartGameCoroutine");
				StartCoroutine ("StartGameCoroutine");
				
			break;

		// The setter starts the Next or Back coroutine for these changes.
		case LevelTypes.NextLevelUI:
			Level++;

			break;

		case LevelTypes.BackLevelUI:
			Level--;

			break;
			
		}
	}
	
	/// <summary>
	/// Runs once: it persists adsRemoved as 1, hides the ad object and calls
	/// ReklamScript.DestroyAdvert.
	/// </summary>
	public void RemoveAdvert () {
		if (adsRemoved == 0) {
			adsRemoved = 1;
			PlayerPrefs.SetInt ("adsRemoved", adsRemoved);
			advertisment.SetActive (false);

			ReklamScript.DestroyAdvert ();
		}
	}

	/// <summary>
	/// Returns each ball of the current level to its cached state, then clears the count and shoot
	/// and notifies subscribers.
	/// </summary>
	public void Restart () {

		for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
			LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
			LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

			LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
			LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
			LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";
		} 

		TotalBallCount = 0;
		shoot = false;
		restartHandler ();

		if (Level == 1) {
			firstTutorialActive = true;
			secondTutorialActive = false;
			firstBallActive = false;
		}
		// Skipped once ads are removed. The 7th restart queues an interstitial and the 12th offers
		// a video, and counts past 12 wrap to 0. With advertisingCount at 0 the counter resets at
		// 7, so an interstitial follows every 7th restart.
		adsCount++;
		if (adsRemoved == 0) {
			if (adsCount == 7) {
				StopCoroutine ("GoogleInterstitial");
				StartCoroutine ("GoogleInterstitial");
				if (advertisingCount == 0) {
					adsCount = 0;
				}
			} else if(adsCount == 12){
				advertisingVideo();
			}else if(adsCount > 12){
				adsCount = 0;
			}
		}
	}

	/// <summary>
	/// Acts only when credits remain and the level is below 130: it shows UIManager's panel with
	/// the count, sets shoot and clears adsCount.
	/// </summary>
	public void advertisingVideo(){
		if (advertisingCount != 0 && Level < 130) {
			UIManager.instance.advertisingPanel.SetActive (true);
			UIManager.instance.advertisingText.text = advertisingCount.ToString ();
			UIManager.instance.advertisingDownText.text = advertisingCount.ToString ();
			UIManager.instance.advertisingAnim.SetTrigger ("AdvertisingTrigger");
			shoot = true;
			adsCount = 0;
		}

	}

	/// <summary>
	/// Waits 0.55 seconds and shows ReklamScript.InsterstitialGoster, then resets the level as
	/// Restart does, without touching adsCount.
	/// </summary>
	IEnumerator GoogleInterstitial() {
		
		yield return new WaitForSeconds (.55f);
		ReklamScript.InsterstitialGoster ();

		for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
			LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
			LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

			LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
			LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
			LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";
		} 
		TotalBallCount = 0;
		shoot = false;
		restartHandler ();
	}
	public void BackLevelUI () {
		if (Level >= 2) {
			activeLevel = LevelTypes.BackLevelUI;
			LevelSwitch (LevelTypes.BackLevelUI);
		}
	}
	/// <summary>
	/// Moves forward only into levels already reached, up to 130. At the highest saved level it
	/// offers a video instead: saved 10 with Level 7 goes to 8, while Level 10 calls
	/// advertisingVideo.
	/// </summary>
	public void NextLevelUI () {
		if (PlayerPrefs.GetInt ("Level", 0) > Level) {
			if (Level < 130) {
				activeLevel = LevelTypes.NextLevelUI;
				LevelSwitch (LevelTypes.NextLevelUI);
			}
		} else if (PlayerPrefs.GetInt ("Level", 0) == Level && Level < 130 && advertisingCount != 0) {
			advertisingVideo ();
		}
	}

	public void StartGame () {
		activeLevel = LevelTypes.StartGame;
		LevelSwitch (LevelTypes.StartGame);
	}
	/// <summary>
	/// The hand animator flags are cleared only on level 1, where the tutorial runs.
	/// </summary>
	public void MainMenu () {
		activeLevel = LevelTypes.MainMenu;
		LevelSwitch (LevelTypes.MainMenu);
		tutorialCursorParent.SetActive (false);
		secondTutorialActive = false;
		if (Level == 1) {
			tutorialHand.SetBool ("HandAction02", false);
			tutorialHand.SetBool ("HandAction01", false);
			tutorialHandGO.SetActive (false);
		}
	}

	/// <summary>
	/// Takes 1.5 seconds. After 0.5 seconds it shows the main menu and hides the level, and a
	/// second later it hides the bar and re-enables mmTriangle. touchCount is cleared at both
	/// steps.
	/// </summary>
	IEnumerator MainMenuCoroutine () {
		upDown.GetComponent<Animator> ().SetBool ("UpDown", true);

		yield return new WaitForSeconds (.5f);
		mmLevel.text = "Level " + PlayerPrefs.GetInt ("Level", 0).ToString ();
		mainMenu.SetActive (true);
		upDown.GetComponent<UpDownMenu> ().touchCount = 0;
		rightUpButtons.SetActive (false);
		LevelandGameObjects [Level-1].level.SetActive (false);
		TotalBallCount = 0;
		yield return new WaitForSeconds (1);

		upDown.GetComponent<UpDownMenu> ().touchCount = 0;
		upDown.SetActive (false);
		udLevelTxt.text = Level.ToString () + " / 130";
		mmTriangle.interactable = true;
		startTransition.SetTrigger ("transition");
	}

	/// <summary>
	/// After 0.5 seconds it shows and resets the level and swaps the menu for the in-game bars. A
	/// second later, level 1 enters TutorialLevel, which lets Update show the hints.
	/// </summary>
	IEnumerator StartGameCoroutine () {
		yield return new WaitForSeconds (.5f);

		LevelandGameObjects [Level-1].level.SetActive (true);

		for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
			LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
			LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

			LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
			LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
			LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";
		} 

		upDown.SetActive (true);

		mainMenu.SetActive (false);
		rightUpButtons.SetActive (true);

		yield return new WaitForSeconds (1);

		if (Level == 1) {
			activeLevel = LevelTypes.TutorialLevel;
		}
		mmMenu.interactable = true;
		startTransition.SetTrigger ("transition");
	}

	/// <summary>
	/// Runs after Level was raised. The normal branch hides level Level-2 and resets the new one
	/// after 0.4 seconds, plays a video on every fifth level after 1.4 seconds, then clears shoot
	/// and the count. The last-level branch opens the credits and then shows the main menu.
	/// </summary>
	IEnumerator NextLevel () {
		if (Level <= 130 && activeLevel == LevelTypes.NextLevel) {
			levelUpCountAnim.SetTrigger ("start");
			levelUpBGAnim.SetTrigger ("end");
			levelUpText.text = Level.ToString ();

			udLevelTxt.text = Level.ToString () + " / 130";

			yield return new WaitForSeconds (.4f);

			LevelandGameObjects [Level-2].level.SetActive (false);
			LevelandGameObjects [Level-1].level.SetActive (true);

			for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
				LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
				LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

				LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
				LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
				LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
				LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
				LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";

			}

			yield return new WaitForSeconds (1.4f);

			if(Level == 5 || Level == 10 || Level == 15 || Level == 20 || Level == 25 || Level == 30 || Level == 35 || Level == 40 || Level == 45 || Level == 50 || Level == 55 || Level == 60 || Level == 65 || Level == 70 || Level == 75 || Level == 80 || Level == 85 || Level == 90 || Level == 95 || Level == 100 || Level == 105 || Level == 110 || Level == 115 || Level == 120 || Level == 125 || Level == 130){
				if (adsRemoved == 0) {
					AdColonyAds.instance.PlayAVideo ("YOUR_ADCOLONY_ZONE_ID");
				}
			}


			shoot = false;
			levelUpBGAnim.SetTrigger ("end");
			levelUpCountAnim.SetTrigger ("start");
			TotalBallCount = 0;
		} else if (Level == 130 && activeLevel == LevelTypes.TutorialLevel) {
			UIManager.instance.EnableCreditsBoolAnimator();

			yield return new WaitForSeconds (.4f);
			LevelandGameObjects [Level-1].level.SetActive (false);
			mainMenu.SetActive (true);

			shoot = false;
			TotalBallCount = 0;
		}


	}
	/// <summary>
	/// Activates only the current level, resets its balls and clears lvlTransition after one
	/// second.
	/// </summary>
	IEnumerator Next () {
		startTransition.SetBool ("lvlTransition", true);

		udLevelTxt.text = Level.ToString () + " / 130";

		for (int i = 0; i < LevelandGameObjects.Length; i++) {
			LevelandGameObjects [i].level.SetActive (false);
		}
		LevelandGameObjects [Level-1].level.SetActive (true);

		for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
			LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
			LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

			LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
			LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
			LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";
		}
			
		yield return new WaitForSeconds (1);

		startTransition.SetBool ("lvlTransition", false);
		// Writes the field, not the property, so no completion check runs.
		totalBallCount = 0;
	}

	IEnumerator Back () {
		startTransition.SetBool ("lvlTransition", true);


		udLevelTxt.text = Level.ToString () + " / 130";

		for (int i = 0; i < LevelandGameObjects.Length; i++) {
			LevelandGameObjects [i].level.SetActive (false);
		}
		LevelandGameObjects [Level-1].level.SetActive (true);

		for (int i = 0; i < LevelandGameObjects[Level-1].activeObjects.Length; i++) {
			LevelandGameObjects [Level-1].activeObjects[i].transform.position = LevelandGameObjects [Level-1].positions[i];
			LevelandGameObjects [Level-1].activeObjects[i].transform.localScale = LevelandGameObjects [Level-1].scales[i];

			LevelandGameObjects [Level-1].activeObjects[i].transform.GetChild (0).GetComponent <SpriteRenderer> ().color = new Color (.9372f, .2352f, .247f, 1);
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<CircleCollider2D>().enabled = true;
			LevelandGameObjects [Level-1].activeObjects[i].transform.GetComponent<Rigidbody2D>().isKinematic = true;
			LevelandGameObjects [Level-1].activeObjects[i].SetActive (true);
			LevelandGameObjects [Level-1].activeObjects[i].tag = "PassiveBall";
		}

		yield return new WaitForSeconds (1);
		totalBallCount = 0;
		startTransition.SetBool ("lvlTransition", false);
	}
}
