/*
 * On tap, plays the shared click sound, restores the starting scale, logs a Facebook analytics
 * event and opens a fixed web page in the browser.
 */
using UnityEngine;
using Prime31;

public class FacebookButton : MonoBehaviour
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
		transform.localScale = startScale;
		wasClicked = false;
			FlurryAnalytics.logEvent("Facebook");
			Application.OpenURL("http://facebook.seltenix.example");
		
		
		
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
