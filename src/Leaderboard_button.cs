/*
 * Plays the click sound, logs an analytics event, and opens the Play Games leaderboards if the
 * player is signed in; otherwise it starts sign-in.
 */
using UnityEngine;
using Prime31;

public class Leaderboard_button : MonoBehaviour {
	private bool wasClicked =false;
	private Vector3 startScale;

	// Use this for initialization
	private void Start () {
		startScale = transform.localScale;
	}



	private void OnMouseUpAsButton() {
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		// Restores the scale captured in Start.
		transform.localScale = startScale;
		wasClicked = false;
		FlurryAnalytics.logEvent("Leaderboard");
		if(PlayGameServices.isSignedIn()){
			PlayGameServices.showLeaderboards();
		} else {
			PlayGameServices.authenticate();
		}
	}

    private void OnMouseDown() {
        wasClicked = true;      
    }

    private void OnMouseExit() {
        if (wasClicked) {
            wasClicked = false;
        }
    }
}
