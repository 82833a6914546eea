/*
 * When clicked, pauses play. It hides itself, marks Init as paused, shows the pause menu, disables
 * cube rotation and triangle collision scripts, tints the pause windows and freezes time.
 */
using UnityEngine;
using Prime31;

public class PauseGame : MonoBehaviour {
	private bool wasClicked =false;
	private Vector3 startScale;

	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
		// Offsets from x = 0 and y = 1 by 5/Screen.width and 10/Screen.height plus half the
		// button's scale. For example, width 1000 and scale 0.1 give x = 0.005 + 0.05 = 0.055.
		transform.position = new Vector3(5/ (float)Screen.width + transform.localScale.x / 2f, 1f - 10/ (float)Screen.height  -transform.localScale.y / 2f, 0);
	}

	private void OnMouseUpAsButton() {
		GameObject.FindGameObjectWithTag("dd").GetComponent<soundFade>().ClickSound();
		gameObject.SetActive(false);
		transform.localScale = startScale;
		GameObject.FindGameObjectWithTag("init").GetComponent<Init>().finger.SetActive(false);
		
		// During the tutorial, its overlay and blink hint are hidden as well.
		if(PlayerPrefs.GetInt("tutorial") <= 0){
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().tut.SetActive(false);
			GameObject.FindGameObjectWithTag("init").GetComponent<Init>().blink.SetActive(false);
		}
		FlurryAnalytics.logEvent("Pause");
		// Init.Update checks this flag before spawning or advancing its timer.
		GameObject.FindGameObjectWithTag("init").GetComponent<Init>().paused = true;
		GameObject.FindGameObjectWithTag("init").GetComponent<Init>().pauseMenu.SetActive(true);
		GameObject.FindGameObjectWithTag("init").GetComponent<Init>().cube.GetComponent<RotateCube>().enabled = false;
		// The collision script sits on the first child of each trCont object.
		foreach(GameObject cols in GameObject.FindGameObjectsWithTag("trCont")){
			cols.transform.GetChild(0).GetComponent<collision>().enabled = false;
		}
		foreach(Transform child in GameObject.FindGameObjectWithTag("init").GetComponent<Init>().pause.transform){
			child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
		}
		
		foreach(Transform child in GameObject.FindGameObjectWithTag("pWind").transform){
			child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
		}
		
		
		// Set last. At timeScale 0, deltaTime-driven motion and animations halt until timeScale
		// returns to 1, as MainMenu and Init.Awake set it.
		Time.timeScale = 0;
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
