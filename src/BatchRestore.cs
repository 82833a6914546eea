/*
 * On tap, plays the click sound, asks the BatchScript on the object tagged dd to restore unlocked
 * features, then logs a Restore event.
 */
using UnityEngine;
using Prime31;

public class BatchRestore : MonoBehaviour {
	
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
			// BatchScript shows its restore panel first, and success or failure is reported later
			// through its callbacks.
			GameObject.FindGameObjectWithTag("dd").transform.GetComponent<BatchScript>().Restore();
			FlurryAnalytics.logEvent("Restore");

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
