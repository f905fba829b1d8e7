using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banner and interstitial ads. Nothing is shown once the "adsRemoved" pref is 1.
/// </summary>
public class ReklamScript : MonoBehaviour {

    static BannerView bannerView;
    static InterstitialAd interstitial;

    // Use this for initialization
    void Start () {

        if ( PlayerPrefs.GetInt( "adsRemoved", 0 ) != 1 ) {

            //Show the banner at the bottom
            bannerView = new BannerView( "YOUR_BANNER_AD_UNIT_ID", AdPosition.Bottom );
            bannerView.LoadAd( new AdRequest() );

            //Load the first interstitial
            LoadInterstitial();
        }
    }

    static void LoadInterstitial () {

        interstitial = new InterstitialAd( "YOUR_INTERSTITIAL_AD_UNIT_ID" );
        interstitial.LoadAd( new AdRequest() );
    }

    //Remove the banner
    public static void DestroyAdvert () {

        if ( bannerView != null ) {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    //Show the loaded interstitial and load the next one
    public static void InsterstitialGoster () {

        if ( interstitial != null && interstitial.IsLoaded() ) {
            interstitial.Show();
            LoadInterstitial();
        }
    }
}
