/*
 * Retry button, used on both the game-over screen and the pause menu. On release it plays the
 * click and restores its scale. Unless a retry is already under way or an effect clip is playing,
 * it resets the round's values, removes every triangle and hands the restart to animControl behind
 * the tinted start and end effect.
 */
using UnityEngine;

public class Retry : MonoBehaviour
{
	private bool wasClicked = false;
	private Vector3 startScale;

	// Use this for initialization
	void Start ()
	{
		startScale = transform.localScale;
	}
	
	/// <summary>
	/// Starts a new round, from the game-over screen or the pause menu; animControl resets the
	/// board behind the effect.
	/// </summary>
	void OnMouseUpAsButton(){
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		transform.localScale = startScale;
		wasClicked = false;
		if(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().retryPressed == false && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect"))){
			Prime31.FlurryAnalytics.logEvent("Retry");
			// Retry is reachable from the pause menu, so the time scale and the paused flag are
			// reset just as Resume does.
			Time.timeScale = 1;
			// The round starts again from these values: score and combo at 0, sek at 7 and speed
			// at 3.6.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().score = 0;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().combo = 0;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().sek = 7;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().speed = 3.6f;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().timeToInit = 0;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().paused = false;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().cube.GetComponent<RotateCube>().enabled = true;
			// This also removes triangles whose sprogimas or sprogimas1 burst is still running, so
			// none of them carries into the new round.
			foreach(GameObject trikampis in GameObject.FindGameObjectsWithTag("trCont")){
				Destroy(trikampis);
			}
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().enabled = true;
			// Like playPressed in Play, retryPressed makes the guard reject further taps while it
			// stays true.
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().retryPressed = true;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.SetActive(true);
			// Play empties the clip queue, so end_effect is queued only after start_effect has
			// begun, and it follows it.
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
