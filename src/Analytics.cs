using UnityEngine;

public class Analytics : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Logged once each time this component starts.
        GoogleAnalyticsV3.instance.LogEvent("game", "start", "startLabel", 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
