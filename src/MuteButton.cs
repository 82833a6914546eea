/*
 * Toggles all game audio and stores the choice in the mute preference, where 1 means muted. The
 * second child shows btn_unmuted while muted and btn_muted otherwise, both at start and after each
 * click.
 */
using UnityEngine;
using Prime31;

public class MuteButton : MonoBehaviour {
	private bool wasClicked =false;
	private Vector3 startScale;
	public Texture btn_muted;
	public Texture btn_unmuted;
	
	void Start () {
		if(PlayerPrefs.GetInt("mute") == 1){
			transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = btn_unmuted;
		} else {
			transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = btn_muted;
		}
		startScale = transform.localScale;
	}

	private void OnMouseUpAsButton(){
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		transform.localScale = startScale;
		wasClicked = false;

		// Reads the saved preference rather than a field, so the toggle follows the stored state
		// across scenes.
		if(PlayerPrefs.GetInt("mute") == 1){
			UnmuteAllAudio();
			FlurryAnalytics.logEvent("Mute OFF");
			transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = btn_muted;
		} else {
			StopAllAudio();
			FlurryAnalytics.logEvent("Mute ON");
			transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = btn_unmuted;
		}
	}
	
	/// <summary>
	/// Saves the preference before silencing sources, so the next click and the next Start already
	/// see the new state.
	/// </summary>
	private void StopAllAudio(){
		PlayerPrefs.SetInt("mute", 1);
		PlayerPrefs.Save();
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().muteAllSounds();
	}
	
	private void UnmuteAllAudio(){
		PlayerPrefs.SetInt("mute", 0);
		PlayerPrefs.Save();
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().resumeAllSounds();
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
