/*
 * Pause-menu Resume button: on release it plays the click and restores its scale. When neither
 * effect clip is playing, it puts time back to normal speed and swaps the pause menu for the pause
 * button. It then re-enables the finger, the cube's drag and the triangles' collision scripts.
 */
using UnityEngine;

public class Resume : MonoBehaviour
{
	private bool wasClicked = false;
	private Vector3 startScale;

	// Use this for initialization
	void Start ()
	{
		startScale = transform.localScale;
	}
	
	/// <summary>
	/// Undoes what PauseGame did.
	/// </summary>
	void OnMouseUpAsButton(){
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		transform.localScale = startScale;
		wasClicked = false;
		if(!GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect"))){
			Prime31.FlurryAnalytics.logEvent("Resume");
			// At a time scale of 1, scaled time runs again; the Animation clips and the sprogimas
			// timers advance by it.
			Time.timeScale = 1;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().paused = false;
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().pauseMenu.SetActive(false);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().pause.SetActive(true);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().finger.SetActive(true);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().cube.GetComponent<RotateCube>().enabled = true;
			// Only the collision script on child 0 of each triangle tagged trCont is turned back
			// on.
			foreach(GameObject cols in GameObject.FindGameObjectsWithTag("trCont")){
				cols.transform.GetChild(0).GetComponent<collision>().enabled = true;
			}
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
