/*
 * Runs one game session's setup and spawning loop. Awake fills two six-entry color palettes. Start
 * hides the gameplay and overlay objects, tints menu buttons with the palette entry chosen by
 * Waterfall.whichCol, and plays the closing transition. Each frame, Update is gated by pause, game
 * over, the two transition animations and the playing flag; it spawns triangles through
 * restartTriangle, one at a time in the tutorial and otherwise on a shrinking timer. Setting
 * cubeRestart makes Update shrink the cube and then reset it. Other scripts reach this component
 * through the init tag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Prime31;

public class Init : MonoBehaviour
{
	public bool combo10 = true;
	public int combo;

	public GameObject cube;
	public GameObject tts;
	public GameObject backcube;
	
	public GameObject logo;
	public GameObject menu;
	public GameObject gover;
	public GameObject pause;
	public GameObject pauseMenu;
	
	public GameObject big1,big2,big3,big4;
	public GameObject finger;

	public GameObject blink;
	public GameObject credits;
	public GameObject back;
	public int fail;
	public int triangles50;

	public float angles;
	public int rollerStep;

	public GameObject backbig1,backbig2,backbig3,backbig4;

	public GameObject obj;

	public GameObject effect;
	
	public GameObject animControl;

	public GameObject moreButtons;
	
	public GameObject scoreWind;
	public float prevSpeed;
	
	/// <summary>
	/// Seconds between spawns outside the tutorial. Update lowers it from 7 but never below 0.35.
	/// </summary>
	public float sek = 7;

	public bool playing = false;
	public bool slowMo = false;
	
	public int score = 0;
	public int incre = 1;

	/// <summary>
	/// Update raises this by 0.02 on each timed spawn once sek is 1 or less.
	/// </summary>
	public float speed = 3.6f;

	public List <Color32> mainCol;
	
	public List <Color32> jointCol;

	/// <summary>
	/// Radius of the circle around the world origin on which restartTriangle places triangles.
	/// </summary>
	public float atstumas = 11;
	public float paklaida = 15;

	public List<GameObject> scores;

	public GameObject tut;

	public int whichCol;

	/// <summary>
	/// While true, Update shrinks the cube a step per frame, then resets the cube and clears this
	/// flag.
	/// </summary>
	public bool cubeRestart = false;
	
	/// <summary>
	/// Seconds since the last timed spawn. Each timed spawn resets it to 0.
	/// </summary>
	public float timeToInit = 0;

	public bool paused;

	/// <summary>
	/// Resets timeScale, which persists across scene loads and which PauseGame sets to 0. The
	/// colors are appended, so index i in either list pairs a main color with its lighter joint
	/// shade.
	/// </summary>
	void Awake(){
	    Time.timeScale = 1;
		
		mainCol.Add(new Color32(255, 102,153, 255));
		mainCol.Add(new Color32(204, 204, 51, 255 ));
		mainCol.Add(new Color32(51,204,153, 255 ));
		mainCol.Add(new Color32(0,204,255, 255 ));
		mainCol.Add(new Color32(255, 193, 102, 255 ));
		mainCol.Add(new Color32(255, 117, 102, 255 ));
		
		jointCol.Add(new Color32(255, 204, 204, 255));
		jointCol.Add(new Color32(255, 255, 102, 255 ));
		jointCol.Add(new Color32(102, 255, 204, 255 ));
		jointCol.Add(new Color32(153, 255, 255, 255 ));
		jointCol.Add(new Color32(255, 251, 204, 255 ));
		jointCol.Add(new Color32(255, 226, 204, 255 ));
	}
	// Use this for initialization
	void Start (){
			tut.SetActive(false);
			finger.SetActive(false);
			blink.SetActive(false);
			credits.SetActive(false);
			back.SetActive(false);
			// GetInt yields 0 for a missing key. A missing or negative value is stored as 0, the
			// value Update reads as tutorial not done.
			if(PlayerPrefs.GetInt("tutorial") <= 0){
				PlayerPrefs.SetInt("tutorial", 0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.GetInt("rate") <= 0){
				PlayerPrefs.SetInt("rate", 0);
				PlayerPrefs.Save();
			}

			// Runs while the score objects are still active, because FindGameObjectsWithTag in
			// handleScore finds only active objects and scores[0] and scores[1] are hidden just
			// below.
			handleScore(0);

			scores[0].SetActive(false);
			scores[1].SetActive(false);

			whichCol = Waterfall.whichCol;

			// The lookup by tag happens before gover is deactivated further down, since inactive
			// objects are not found. Each child's first child holds the tinted renderer.
			foreach(Transform child in GameObject.FindGameObjectWithTag("gover").transform){
				child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[GameObject.FindGameObjectWithTag("init").GetComponent<Init>().whichCol]);
			}
			
			foreach(Transform child in moreButtons.transform){
				child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[GameObject.FindGameObjectWithTag("init").GetComponent<Init>().whichCol]);
			}
			
			foreach(Transform child in GameObject.FindGameObjectWithTag("pWind").transform){
				child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[GameObject.FindGameObjectWithTag("init").GetComponent<Init>().whichCol]);
			}
			
			moreButtons.SetActive(false);

			// Until end_effect finishes, Update spawns nothing, because it checks that this
			// animation is not playing.
			effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
			effect.SetActive(true);
			effect.transform.GetComponent<Animation>().Play("end_effect");

			cube.SetActive(false);
			tts.SetActive(false);
			backcube.SetActive(false);
			scoreWind.SetActive(false);
			gover.SetActive(false);
			pause.SetActive(false);
			pauseMenu.SetActive(false);
			
			big1.SetActive(false);
			big2.SetActive(false);
			big3.SetActive(false);
			big4.SetActive(false);
	
	
			backbig1.SetActive(false);
			backbig2.SetActive(false);
			backbig3.SetActive(false);
			backbig4.SetActive(false);
			
			foreach(Transform child in GameObject.FindGameObjectWithTag("mMenu").transform){
				child.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[GameObject.FindGameObjectWithTag("init").GetComponent<Init>().whichCol]);
			}
	}

	/// <summary>
	/// Passes the value to the first five children of two objects tagged scores. Fewer than two
	/// active tagged objects causes an index-out-of-range exception.
	/// </summary>
	public void handleScore(int sc){
		for(int q = 0; q < 2; q++){
			GameObject.FindGameObjectsWithTag("scores")[q].transform.GetChild(0).GetComponent<handleScore>().scoreHandle(sc);
			GameObject.FindGameObjectsWithTag("scores")[q].transform.GetChild(1).GetComponent<handleScore>().scoreHandle(sc);
			GameObject.FindGameObjectsWithTag("scores")[q].transform.GetChild(2).GetComponent<handleScore>().scoreHandle(sc);
			GameObject.FindGameObjectsWithTag("scores")[q].transform.GetChild(3).GetComponent<handleScore>().scoreHandle(sc);
			GameObject.FindGameObjectsWithTag("scores")[q].transform.GetChild(4).GetComponent<handleScore>().scoreHandle(sc);
		}
	}
	
	/// <summary>
	/// Updates each child under scoreWind's first child instead of the tagged score objects.
	/// </summary>
	public void handleScore1(int sc){
		foreach(Transform child in scoreWind.transform.GetChild(0).transform){
			child.GetComponent<handleScore>().scoreHandle(sc);
		}
	}
	
	// Update is called once per frame
	void Update (){
		// A tutorial value of 0 selects the tutorial flow; any other value selects timed spawning.
		if(PlayerPrefs.GetInt("tutorial") == 0){
			if(!cubeRestart && !paused && cube.activeSelf && !gover.activeSelf && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect") && playing){
					// In the tutorial, a new triangle appears only when no trCont object is left,
					// so only one is on screen at a time.
					if(GameObject.FindGameObjectsWithTag("trCont").Length <= 0){
						restartTriangle(null);
					}
			}
			if(cubeRestart){
				// Shrinks x and z by 10 per frame and flattens y to 1. Starting from 300, it takes
				// 10 frames to reach 200. The back cube stays 106 larger on every axis.
				if(cube.transform.localScale.x > 200){
					slowMo = true;
					GameObject.FindGameObjectWithTag("init").GetComponent<Init>().blink.SetActive(false);
					cube.transform.localScale = new Vector3(cube.transform.localScale.x -  10, 1, cube.transform.localScale.z - 10);
					backcube.transform.localScale = cube.transform.localScale + new Vector3(106, 106, 106);
				}
				else{
					GameObject.FindGameObjectWithTag("init").GetComponent<Init>().tut.SetActive(false);
					GameObject.FindGameObjectWithTag("init").GetComponent<Init>().cubeRestart = false;
					cube.transform.localScale = new Vector3(300,300,300);
					backcube.transform.localScale = cube.transform.localScale + new Vector3(106, 106, 106);
					cube.transform.Rotate(new Vector3(0,45,0));
					backcube.transform.Rotate(new Vector3(0,45,0));
					big1.SetActive(false);
					big2.SetActive(false);
					big3.SetActive(false);
					big4.SetActive(false);
					backbig1.SetActive(false);
					backbig2.SetActive(false);
					backbig3.SetActive(false);
					backbig4.SetActive(false);
					
					PlayerPrefs.SetInt("tutorial", 1);
					PlayerPrefs.Save();
					
					restartTriangle(null);
					
					// Tints children 0 to 3 of the objects tagged mini1 to mini4 with the current
					// palette color.
					for(int i = 1; i < 5; i++){
						for(int y = 0; y < 4; y++){
							GameObject.FindGameObjectWithTag("mini" + i).transform.GetChild(y).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
						}
					}
				}
			}
		}
		else{
			if(!paused && cube.activeSelf && !gover.activeSelf && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("start_effect") && !GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().IsPlaying("end_effect") && playing){
				// While PauseGame holds timeScale at 0, deltaTime is 0, so this timer stops as
				// well.
				timeToInit += Time.deltaTime;
				if(timeToInit > sek){
					// Trace: the first spawn comes after 7 s, and sek becomes 5 and then 4.5 at
					// once. Later gaps are 4.5, 4, …, 1.5, 1. From then on each spawn adds 0.02 to
					// speed and trims sek by 0.004 down to the 0.35 floor.
					if(sek == 7)
						sek = 5;
						
					if(sek > 1){
						sek -= 0.5f;
					}else{
						speed += 0.02f;
						sek -= 0.004f;
					}
					
					sek = Mathf.Max(0.35f, sek);

					restartTriangle(null);
					timeToInit = 0;
				}
			}
			
			
			// Same shrink and reset as the tutorial branch, but it leaves the tutorial flag alone
			// and spawns nothing.
			if(cubeRestart){
				if(cube.transform.localScale.x > 200){
					slowMo = true;
					cube.transform.localScale = new Vector3(cube.transform.localScale.x -  10, 1, cube.transform.localScale.z - 10);
					backcube.transform.localScale = cube.transform.localScale + new Vector3(106, 106, 106);
				}
				else{
					GameObject.FindGameObjectWithTag("init").GetComponent<Init>().cubeRestart = false;
					cube.transform.localScale = new Vector3(300,300,300);
					backcube.transform.localScale = cube.transform.localScale + new Vector3(106, 106, 106);
					cube.transform.Rotate(new Vector3(0,45,0));
					backcube.transform.Rotate(new Vector3(0,45,0));
					big1.SetActive(false);
					big2.SetActive(false);
					big3.SetActive(false);
					big4.SetActive(false);
					backbig1.SetActive(false);
					backbig2.SetActive(false);
					backbig3.SetActive(false);
					backbig4.SetActive(false);
					
					for(int i = 1; i < 5; i++){
						for(int y = 0; y < 4; y++){
							GameObject.FindGameObjectWithTag("mini" + i).transform.GetChild(y).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Converts degrees to a point on a circle centered at the origin. For 90 degrees and radius
	/// 11, it returns about (0, 11).
	/// </summary>
	Vector2 GetUnitOncircle(float angleDegrees, float radius){
		float rad = angleDegrees * Mathf.PI / 180;

		float x = radius * Mathf.Cos (rad);
		float y = radius * Mathf.Sin (rad);

		return new Vector2(x,y);
	}

	/// <summary>
	/// Destroys the given triangle if there is one, instantiates obj, places obj on the circle,
	/// turns it and sets playing.
	/// </summary>
	public void restartTriangle(GameObject trikampis){
		if(trikampis != null){
			Destroy(trikampis);
		}
				
		Instantiate(obj);
		obj.transform.localScale = new Vector3(210.0f,210.0f,210.0f);

		// With more than one trCont present, the angle is redrawn until obj is at least 3 units
		// from the last object in the returned array, which on the radius-11 circle is about 16
		// degrees apart. If obj is already far enough, no angle is drawn.
		if(GameObject.FindGameObjectsWithTag("trCont").Length > 1){
			while(Vector3.Distance(obj.transform.position, GameObject.FindGameObjectsWithTag("trCont")[GameObject.FindGameObjectsWithTag("trCont").Length - 1].transform.position) < 3){
				// The integer overload of Random.Range excludes its upper bound, so angles are
				// whole degrees from 1 to 359.
				Vector2 randomPos = GetUnitOncircle(UnityEngine.Random.Range(1 , 360), atstumas);
				obj.transform.position = new Vector3(randomPos.x, 1 , randomPos.y );
			}
		}else{
				Vector2 randomPos = GetUnitOncircle(UnityEngine.Random.Range(1 , 360), atstumas);
				obj.transform.position = new Vector3(randomPos.x, 1 , randomPos.y );
		}
		

		// LookRotation along the vector from the cube to obj points obj's forward axis away from
		// the cube.
		Vector3 aim = (obj.transform.position - cube.transform.position).normalized;
		Quaternion rot = Quaternion.LookRotation(aim);
		obj.transform.rotation = rot;

		playing = true;
	}
}
