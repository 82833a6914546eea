/*
 * When clicked, returns to the main menu. It restarts the menu music, tints and plays the opening
 * transition, and hands control to animControl with its mMenu flag set.
 */
using UnityEngine;
using Prime31;

public class MainMenu : MonoBehaviour
{
	private bool wasClicked = false;

    private void OnMouseUpAsButton() {
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		// A click while either transition is playing only plays the sound, so a running transition
		// is never restarted.
		if(!GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect")){
			FlurryAnalytics.logEvent("Main menu");
			// The first AudioSource on the dd object is set to volume 0.1 and passed to PlayMusic
			// with fade1 set.
			GameObject.FindGameObjectWithTag("dd").GetComponents<AudioSource>()[0].volume = 0.1f;
			GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().fade1 = true;
			GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().PlayMusic(GameObject.FindGameObjectWithTag("dd").GetComponents<AudioSource>()[0]);
			// Uses palette entry 0, not whichCol, for the transition color.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[0]);
	        // Undoes the 0 set by PauseGame so the transition animation and later frames advance.
	        Time.timeScale = 1;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.SetActive(true);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().Play("start_effect");
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().enabled = true;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().mMenu = true;
		}
		wasClicked = false;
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
