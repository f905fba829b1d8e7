/*
 * Singleton holding the UI references that GameManager and SoundManager use, and the target of the
 * button handlers. It forwards Play Games and leaderboard requests to LevelController, toggles and
 * persists sound, and opens external pages. It also shows and hides the credits panel and runs the
 * rewarded-video panel, logging to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour {
	public Animator bottomGRP;
	public static UIManager instance;

	public Animator creditsAnim;
	public GameObject CreditsPanel, soundIMGOpened, soundIMGClosed, creditsText, finishedText;

	public GameObject advertisingPanel;
	public Animator advertisingAnim;
	public bool advertisingBool;
	public Text advertisingText,advertisingDownText;
	public GameObject connectingText;
	/// <summary>
	/// Keeps the first instance across scene loads and destroys later copies.
	/// </summary>
	private void Awake(){
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void ConnectOnGooglePlayGames () {  
		LevelController.instance.ConnectOrDisconnectOnGooglePlayGames (); 
	}

	public void OpenLeaderboardsScoreUI () { 
		LevelController.instance.OpenLeaderboardsScore ();
	}

	/// <summary>
	/// 0 turns sound on and 1 off, updating the icons, the SoundManager flag and the Sound key
	/// together; other values do nothing.
	/// </summary>
	public void SoundOnOff (int on_off) {
		if (on_off == 0) {
			soundIMGOpened.SetActive (true);
			soundIMGClosed.SetActive (false);
			SoundManager.instance.soundOnOff = 0;
			PlayerPrefs.SetInt ("Sound", SoundManager.instance.soundOnOff);
			SoundManager.instance.GetComponent<AudioSource> ().Play ();
		} else if (on_off == 1) {
			soundIMGOpened.SetActive (false);
			soundIMGClosed.SetActive (true);
			SoundManager.instance.soundOnOff = 1;
			PlayerPrefs.SetInt ("Sound", SoundManager.instance.soundOnOff);
			SoundManager.instance.GetComponent<AudioSource> ().Stop ();
		}
	}

	public void BottomGRP () {
		bottomGRP.SetTrigger ("buttonGRP");
	}

	public void OpenFacebookPage () {
		Application.OpenURL ("https://www.facebook.com/FendarexGames/");
	}
	public void OpenTwitterPage () {
		Application.OpenURL ("https://twitter.com/FendarexGames");
	}
	public void OpenWebSite () {
		Application.OpenURL ("http://www.fendarexgames.example/");
	}
	public void RatedGame () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.FendarexGames.BlackHole");
	}

	/// <summary>
	/// Clearing IsDisplayed lets CreditsEvent.CreditsPassive hide the panel. After the final
	/// level's credits (level 130 in TutorialLevel), it also restores GameManager's main-menu state
	/// much like MainMenuCoroutine does.
	/// </summary>
	public void DisableCreditsBoolAnimator () {
		creditsAnim.SetBool ("IsDisplayed", false);
		if (GameManager.instance.Level == 130 && GameManager.instance.activeLevel == LevelTypes.TutorialLevel){
			GameManager.instance.activeLevel = LevelTypes.MainMenu;
			GameManager.instance.mmMenu.interactable = false;
			GameManager.instance.upDown.GetComponent<UpDownMenu>().touchCount = 0;
			GameManager.instance.mmLevel.text = "Level " + PlayerPrefs.GetInt ("Level", 0).ToString ();
			GameManager.instance.rightUpButtons.SetActive (false);
			GameManager.instance.TotalBallCount = 0;
			GameManager.instance.upDown.SetActive (false);
			GameManager.instance.mmTriangle.interactable = true;

		}

	}

	/// <summary>
	/// Picks the finished text after the last level and the credits text otherwise, then opens the
	/// panel and sets IsDisplayed.
	/// </summary>
	public void EnableCreditsBoolAnimator () {
		if (GameManager.instance.Level == 130 && GameManager.instance.activeLevel == LevelTypes.TutorialLevel) {
			creditsText.SetActive (false);
			finishedText.SetActive (true);
		} else {
			creditsText.SetActive (true);
			finishedText.SetActive (false);
		}

		CreditsPanel.SetActive (true);
		BottomGRP ();
		creditsAnim.SetBool ("IsDisplayed", true);
	}

	/// <summary>
	/// Closes the video offer: it logs the close, clears shoot, and hides the panel one second
	/// after the closing animation starts.
	/// </summary>
	public void AdvertisingTriggerPassive(){
		advertisingAnim.SetTrigger ("AdvertisingTrigger");
		GoogleAnalyticsV3.instance.LogEvent ("game","Advertising", "closed", 0L);
		GameManager.instance.shoot = false;
		connectingText.SetActive (false);
		StopCoroutine ("AdvertisingPanelPassive");
		StartCoroutine ("AdvertisingPanelPassive");
	}

	/// <summary>
	/// Logs the opening, plays the video and sets advertisingBool.
	/// </summary>
	public void AdvertisingTriggerActive(){
		GoogleAnalyticsV3.instance.LogEvent ("game","Advertising", "opened", 0L);
		AdColonyAds.instance.PlayAVideo ("YOUR_ADCOLONY_ZONE_ID");
		advertisingBool = true;
	}

	IEnumerator AdvertisingPanelPassive () {
		yield return new WaitForSeconds (1);
		advertisingPanel.SetActive (false);
	}
}
