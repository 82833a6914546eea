/*
 * Plays the click sound, restores the button's scale, logs an analytics event, and hands a store
 * search URL to Application.OpenURL.
 */
using UnityEngine;
using Prime31;

public class MoreGamesButton : MonoBehaviour {
	private bool wasClicked =false;
	private Vector3 startScale;

	// Use this for initialization
	private void Start () {
		startScale = transform.localScale;
	}

	private void OnMouseUpAsButton() {
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		transform.localScale = startScale;
		wasClicked = false;
		FlurryAnalytics.logEvent("More games");
		// The platform decides how to open this URL scheme.
		Application.OpenURL("market://search?q=pub:UAB Seltenix"); 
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
