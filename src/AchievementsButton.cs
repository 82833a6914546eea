/*
 * Handles a tap on this collider: it plays the shared click sound and logs an analytics event. It
 * then opens the Play Games achievements screen, or starts sign-in if the player is not signed in.
 */
using UnityEngine;

public class AchievementsButton : MonoBehaviour
{
	private bool wasClicked = false;
	private Vector3 startScale;

	// Use this for initialization
	void Start ()
	{
		startScale = transform.localScale;
	}
	
	void OnMouseUpAsButton(){
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		Prime31.FlurryAnalytics.logEvent("Achievements");
		transform.localScale = startScale;
		wasClicked = false;
			
		if(Prime31.PlayGameServices.isSignedIn()){
			Prime31.PlayGameServices.showAchievements();
		}else{
			Prime31.PlayGameServices.authenticate();
		}
	}
	
	void OnMouseDown(){
		wasClicked = true;
	}
	
	void OnMouseExit(){
		if (wasClicked == true){
			wasClicked = false;
		}
	}
}
