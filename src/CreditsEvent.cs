/*
 * Deactivates its parent object once the Animator's IsDisplayed bool is false.
 */
using UnityEngine;

public class CreditsEvent : MonoBehaviour {
	public void CreditsPassive () {
		if (!GetComponent<Animator> ().GetBool ("IsDisplayed")) {
			transform.parent.gameObject.SetActive (false);
		}
	}
}
