/*
 * On tap, plays the click sound, asks the BatchScript on the object tagged dd to redeem a fixed
 * code, then logs a Redeem event.
 */
using UnityEngine;
using Prime31;


public class BatchRedeem : MonoBehaviour {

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
			// BatchScript shows its redeem panel at once, and the outcome arrives later through
			// its callbacks.
			GameObject.FindGameObjectWithTag("dd").transform.GetComponent<BatchScript>().RedeemCode("reshape");
			FlurryAnalytics.logEvent("Redeem");
	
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
