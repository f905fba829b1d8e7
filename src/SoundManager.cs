/*
 * Plays background music from Clips[0] and one-shot effects, both gated by soundOnOff. Start loads
 * that flag from the Sound key, which UIManager.SoundOnOff writes, and mirrors it into UIManager's
 * icons.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip[] Clips;
	public int soundOnOff; //0 açık 1 kapalı
	public static SoundManager instance = null;
	public AudioSource audioTemp;
	/// <summary>
	/// The first instance becomes the singleton; later copies destroy themselves.
	/// </summary>
	private void Awake(){
		if (instance == null) { 
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		} 
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () {
		audioTemp = GetComponent<AudioSource>();
		audioTemp.clip = Clips [0];

		soundOnOff = PlayerPrefs.GetInt ("Sound", soundOnOff);

		if (soundOnOff == 0) {
			audioTemp.Play ();
			UIManager.instance.soundIMGOpened.SetActive (true);
			UIManager.instance.soundIMGClosed.SetActive (false);
		} else if (soundOnOff == 1) {
			audioTemp.Stop ();
			UIManager.instance.soundIMGOpened.SetActive (false);
			UIManager.instance.soundIMGClosed.SetActive (true);
		}
	}

	/// <summary>
	/// Maps indices 1 to 6 to clips and volumes, so 2 plays Clips[4] at 0.6. Other indices, and
	/// muted sound, play nothing.
	/// </summary>
	public void PlaySingle(int indexSound) {
		if (soundOnOff == 0) {
			if (indexSound == 1) {
				audioTemp.PlayOneShot (Clips [5],  1f);
			} else if(indexSound == 2) {
				audioTemp.PlayOneShot (Clips [4], .6f);
			} else if(indexSound == 3) {
				audioTemp.PlayOneShot (Clips [1],  1f);
			} else if(indexSound == 4) {
				audioTemp.PlayOneShot (Clips [2], .25f);
			} else if(indexSound == 5) {
				audioTemp.PlayOneShot (Clips [3], .5f);
			} else if(indexSound == 6) {
				audioTemp.PlayOneShot (Clips [6], .7f);
			} 
		}
	}
}
