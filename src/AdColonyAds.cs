using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdColonyAds : MonoBehaviour {

    //Singleton pattern instance
    public static AdColonyAds instance;

    /// <summary>
    /// Set before any Start runs, so other scripts can reach this in their Start; if several exist,
    /// the last to wake wins.
    /// </summary>
    void Awake () {

        //instance as this script
        instance = this;		
	}
	
	// Use this for initialization
	void Start () {

        //Initialize Ad Colony
        Initialize();
	}

    /// <summary>
    /// The finish callback is assigned before configuring, so every finished video reaches
    /// OnVideoFinished.
    /// </summary>
    public void Initialize () {

        //Set delegate
        AdColony.OnVideoFinished = OnVideoFinished;

        //Configure AdColony
        AdColony.Configure( "version:1.1.2,store:google", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" } );

    }

    /// <summary>
    /// Time and audio are paused only when an ad actually plays; otherwise the game keeps running
    /// and only shows the connecting text.
    /// </summary>
    public void PlayAVideo ( string zoneID ) {

        //Check if video ad is available
        if ( AdColony.IsVideoAvailable( zoneID ) ) {

            //Pause time
            Time.timeScale = 0.0f;

            //Pause audio listener
            AudioListener.pause = true;

            //Play ad
            AdColony.ShowVideoAd( zoneID );

        } else {

            //Say to the user that the advertisgn is not connected
            UIManager.instance.connectingText.SetActive( true );

            //Google analytics     
            GoogleAnalyticsV3.instance.LogEvent( "game", "Advertising", "failed", 0 );
        }
    }

    /// <summary>
    /// Always undoes the pause from PlayAVideo; the reward runs only for a shown ad while
    /// advertisingBool is set, and clearing it gives one reward per set.
    /// </summary>
    private void OnVideoFinished ( bool ad_was_shown ) {

        //Google analytics
        GoogleAnalyticsV3.instance.LogEvent("game", "Advertising", ad_was_shown ? "completed" : "failed", 0);


        //Resume audio listener
        AudioListener.pause = false;

        //Resume time
        Time.timeScale = 1;

        //If the Advertising bool is true
        if ( ad_was_shown && UIManager.instance.advertisingBool ) {

            //Diminish the advertising count in Game Manager
            GameManager.instance.advertisingCount--;

            //Save how many times you have seen the ad
            PlayerPrefs.SetInt ( "advertisingCount", GameManager.instance.advertisingCount );

            //Update the supposed amount of advertisingg that you have seen
            UIManager.instance.advertisingText.text = PlayerPrefs.GetInt( "advertisingCount", 0 ).ToString();
            // Both texts show the value just saved, e.g. a count of 3 becomes "2".
            UIManager.instance.advertisingDownText.text = PlayerPrefs.GetInt("advertisingCount", 0).ToString();

            //Set the bool to false
            UIManager.instance.advertisingBool = false;

            //Set the At connecting text to false
            UIManager.instance.connectingText.SetActive( false );

            //No shoot
            GameManager.instance.shoot = false;

            //Restart the advertising passive coroutine
            StopCoroutine ( "AdvertisingPassive" );
            // WaitForSeconds uses scaled time, so timeScale must already be back to 1. Stopping
            // first keeps a second finish from advancing Level twice.
            StartCoroutine ( "AdvertisingPassive" );

        }
    }

    //Close the advertising panel and move to the next level
    IEnumerator AdvertisingPassive () {

        //After 0.5 seconds
        yield return new WaitForSeconds( 0.5f );

        //Trigger the disappear
        UIManager.instance.advertisingAnim.SetTrigger( "AdvertisingTrigger" );

        //After 1.2 seconds
        yield return new WaitForSeconds( 1.2f );

        //Set the panel to false
        UIManager.instance.advertisingPanel.SetActive( false );

        // Set the next level unlocking
        GameManager.instance.activeLevel = LevelTypes.NextLevel;

        //Next level
        GameManager.instance.Level++;
    }
}
