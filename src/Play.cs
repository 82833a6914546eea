/*
 * Main-menu Play button: on release it plays the click and restores the scale saved at Start.
 * Unless a start is already under way, it hands the start to animControl and runs the effect's
 * start and end clips, tinted in the current palette colour.
 */
using UnityEngine;

public class Play : MonoBehaviour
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
		// Taps are ignored while play is already pressed or either effect clip plays.
		if(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().playPressed == false && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect"))){
			Prime31.FlurryAnalytics.logEvent("Play");
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().enabled = true;
			// While playPressed stays true, the guard above rejects further taps, so a double tap
			// cannot start the game twice.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().playPressed = true;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.SetActive(true);
			// Play clears the Animation's queue, so end_effect must be queued after it. One of the
			// two clips then plays for their combined length, which keeps the guard closed.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().Play("start_effect");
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
