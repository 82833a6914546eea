/*
 * Runs menu and game-state transitions in step with the "start_effect" and "end_effect" animations
 * on the Init component's effect object. Each public flag requests one transition, and Update
 * works it in two phases. The first phase does the visible swap while "end_effect" plays and
 * "start_effect" does not. The second phase, once neither plays, clears the flag and disables this
 * behaviour, so Update stops until the behaviour is enabled again. Scene objects, colours and
 * score state are all reached through the object tagged "init" and its Init component, plus static
 * Waterfall fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class animControl : MonoBehaviour {
	/// <summary>
	/// Each flag names one pending transition. Update clears it when that transition finishes, and
	/// mMenu is cleared right after the scene load is requested.
	/// </summary>
	public bool playPressed;
	public bool retryPressed;
	public bool creditsPressed;
	public bool backPressed;
	public bool gameOver;
	public bool mMenu;

	/// <summary>
	/// Every branch is a separate if, so more than one set flag is handled in the same frame. Phase
	/// one needs "end_effect" playing and phase two needs it stopped, so the two phases of a branch
	/// never run on the same check.
	/// </summary>
	void Update () {
		if (playPressed) {
			// Phase one of play runs only while "end_effect" plays and "start_effect" does not.
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect")) {
				// This condition holds on every frame of "end_effect", so the menu's active state
				// guards the swap and makes it run once.
				if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.activeSelf) {
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().logo.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.SetActive (true);

					// Tags mini1 to mini4 and children 0 to 3 give sixteen renderers, all set to
					// mainCol[Waterfall.whichCol].
					for (int x = 1; x < 5; x++) {
						for (int y = 0; y < 4; y++) {
							GameObject.FindGameObjectWithTag ("mini" + x).transform.GetChild (y).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
						}
					}
					// The cube's first grandchild takes the same colour as the mini pieces.
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.transform.GetChild (0).GetChild(0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[0].SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[1].SetActive (true);
				}
			}

			// Phase two runs once neither effect plays.
			if(!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect") && playPressed == true){
				GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().pause.SetActive (true);
				playPressed = false;
				// Disabling the behaviour stops Update but not a coroutine started on it, so
				// startGame still finishes its wait.
				GetComponent<animControl> ().enabled = false;
				StartCoroutine (startGame ());
				// GetInt returns 0 when the "tutorial" key is absent, so blink is shown until some
				// other value is stored. Finger is shown either way.
				if (PlayerPrefs.GetInt ("tutorial") == 0){
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().blink.SetActive (true);
				}
				GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().finger.SetActive (true);
			}
		}

		// Credits uses the same two phases. It swaps the menu, logo and extra buttons for credits
		// and back, then clears the flag.
		if (creditsPressed) {
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {
				if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.activeSelf) {
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().logo.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().moreButtons.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().credits.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().back.SetActive (true);
				}
			}

			if(!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect") && creditsPressed == true){
				creditsPressed = false;
				GetComponent<animControl> ().enabled = false;
			}
		}

		if (backPressed) {
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {
				// This is the reverse of credits. The guard is an inactive menu, so the swap runs
				// once.
				if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.activeSelf) {
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().logo.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().moreButtons.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().credits.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().back.SetActive (false);
				}
			}

			if(!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect") && backPressed == true){
				backPressed = false;
				GetComponent<animControl> ().enabled = false;
			}
		}

		if (retryPressed) {
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {

				// The reset runs when the back cube is hidden, as game over leaves it, or when the
				// pause menu is open. Afterwards the back cube is active and the pause menu
				// hidden, so the reset runs once.
				if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.activeSelf || GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().pauseMenu.activeSelf) {
					// Both cubes return to identity rotation with their first grandchild renderer
					// hidden, and children 1 to 4 of each are reactivated.
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.transform.rotation = Quaternion.identity;
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.transform.GetChild (0).GetChild (0).transform.GetComponent<Renderer> ().enabled = false;
					for (int z = 1; z < 5; z++) {
						GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.transform.GetChild (z).gameObject.SetActive (true);
						GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.transform.GetChild (z).gameObject.SetActive (true);
					}
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.transform.rotation = Quaternion.identity;
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.transform.GetChild (0).GetChild (0).transform.GetComponent<Renderer> ().enabled = false;
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[0].SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[1].SetActive (true);
					// Each of the five digit slots on both score displays is reset to 0.
					for (int p = 0; p < 2; p++) {
						// Indexes 0 and 1 need at least two objects tagged "scores", and each slot
						// child must carry handleScore.
						GameObject.FindGameObjectsWithTag ("scores") [p].transform.GetChild (0).GetComponent<handleScore> ().scoreHandle (0);
						GameObject.FindGameObjectsWithTag ("scores") [p].transform.GetChild (1).GetComponent<handleScore> ().scoreHandle (0);
						GameObject.FindGameObjectsWithTag ("scores") [p].transform.GetChild (2).GetComponent<handleScore> ().scoreHandle (0);
						GameObject.FindGameObjectsWithTag ("scores") [p].transform.GetChild (3).GetComponent<handleScore> ().scoreHandle (0);
						GameObject.FindGameObjectsWithTag ("scores") [p].transform.GetChild (4).GetComponent<handleScore> ().scoreHandle (0);
					}

					// Each child of menu and gover recolours its own first child to the current
					// colour.
					foreach (Transform child in GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().menu.transform) {
						child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol[Waterfall.whichCol]);
					}
					
					foreach (Transform child in GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().gover.transform) {
						child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol[Waterfall.whichCol]);
					}

					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scoreWind.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().pauseMenu.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().gover.SetActive (false);

					// These are the same sixteen mini renderers that the play branch colours.
					for (int x = 1; x < 5; x++) {
						for (int y = 0; y < 4; y++) {
							GameObject.FindGameObjectWithTag ("mini" + x).transform.GetChild (y).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
						}
					}
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.transform.GetChild (0).GetChild(0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
					// The four big pieces on the front cube and the four on the back cube are
					// hidden.
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big1.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big2.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big3.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big4.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig1.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig2.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig3.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig4.SetActive (false);

				}
			}

			// Phase two mirrors play: it shows pause, clears the flag, schedules startGame and
			// disables this behaviour.
			if(!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect") && retryPressed == true){
				GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().pause.SetActive (true);
				retryPressed = false;
				StartCoroutine (startGame ());
				GetComponent<animControl> ().enabled = false;
				// Unlike play, a tutorial value of 0 here also shows tut.
				if (PlayerPrefs.GetInt ("tutorial") == 0){
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().tut.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().blink.SetActive (true);
				}
				GameObject.FindGameObjectWithTag ("init").GetComponent<Init>().finger.SetActive (true);
			}
		}

		if (gameOver) {
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {
				// The game-over screen's active state guards this block, so the ad request,
				// analytics event and score submission happen once per game over.
				if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().gover.activeSelf) {
					// An interstitial is requested only when Waterfall.skaitliukas is 4 or more.
					if (Waterfall.skaitliukas>=4){
						Waterfall.showInterstitial ();
					}

					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().gover.SetActive (true);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scoreWind.SetActive (true);
					// handleScore1 gets the final score before the cubes and score displays are
					// hidden.
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().handleScore1 (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cube.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backcube.SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[0].SetActive (false);
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().scores[1].SetActive (false);
					// Play stops here, and startGame sets it back to true.
					GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().playing = false;
					// The score goes to Flurry as a string under the "Score" key of a "Game over"
					// event.
					Dictionary<string, string> parameters = new Dictionary<string, string>();
					parameters.Add ("Score", "" + GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score);
					FlurryAnalytics.logEvent("Game over", parameters, false);

					// The same integer score is submitted through Play Game Services.
					PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score, string.Empty);
				}
			}

			// Phase two needs no extra flag test because it sits inside the gameOver branch.
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {
				gameOver = false;
				GetComponent<animControl> ().enabled = false;
			}
		}

		if (mMenu) {
			// This branch has no first phase. Once no effect plays, the colour index resets to 0
			// so the mainCol lookups use entry 0 again, and scene 0 is loaded.
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation> ().IsPlaying ("end_effect")) {
				Waterfall.whichCol = 0;
				Application.LoadLevel (0);
				mMenu = false;
			}
		}
	}

	/// <summary>
	/// Waits two seconds of scaled time, then marks play as running.
	/// </summary>
	public IEnumerator startGame() {
		yield return new WaitForSeconds (2);
		GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().playing = true;
		// A triangle starts only if no object tagged "trCont" exists and no effect is playing at
		// that moment. If an effect is playing then, this call starts none.
		if (GameObject.FindGameObjectsWithTag ("trCont").Length <= 0) {
			if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("start_effect") && !GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().effect.GetComponent<Animation>().IsPlaying ("end_effect")) {
				GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().restartTriangle (null);
			}
		}
	}
}
