using UnityEngine;

/// <summary>
/// Player Script file for Share field 
/// </summary>

public class Shares : MonoBehaviour {

    public void ShareImage() {

        // Android Java classes are unavailable in the editor, so there this method does nothing.
        if (!Application.isEditor)
        {
            //create the android share intent object
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            // No target app is set, so Android lists every app that accepts plain text.
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            //call setAction to set the send action of the intent
            intentObject.Call<AndroidJavaObject>("setAction",
            intentClass.GetStatic<string>("ACTION_SEND"));

            //Call SetType, also add string params
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");

            //Call PutExtra(string name, string value) 
            intentObject.Call<AndroidJavaObject>("putExtra",
            intentClass.GetStatic<string>("EXTRA_TEXT"), "I've come to this new addictive game called Black Hole. Download it now! https://play.google.com/store/apps/details?id=com.FendarexGames.BlackHole");

            //get a reference to current Activity
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Starting the intent needs Unity's current Android Activity as its context.
            AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

            //Call the startActivity on the current Activity
            currentActivity.Call("startActivity", intentObject);

        }

    }

}
