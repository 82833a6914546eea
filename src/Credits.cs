/*
 * Starts the credits transition when this collider is tapped. It shares the Back button's flow but
 * sets creditsPressed and logs a Social event. The effect is tinted with the current palette color
 * and plays its start clip, then its end clip.
 */
using UnityEngine;

public class Credits : MonoBehaviour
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
		// Proceeds only while creditsPressed is false and neither effect clip is playing, which
		// ignores taps during a running transition.
		if(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().creditsPressed == false && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect"))){
			Prime31.FlurryAnalytics.logEvent("Social");
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().enabled = true;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().creditsPressed = true;	
			// Colors the effect's first child from mainCol, indexed by the static
			// Waterfall.whichCol.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.SetActive(true);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().Play("start_effect");
			// Queues end_effect behind start_effect so both play in order.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().PlayQueued("end_effect");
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
