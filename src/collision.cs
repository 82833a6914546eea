/*
 * Moves its parent object across the x–z plane toward the object tagged maincube and resolves what
 * happens when its trigger touches something. Update checks the cube's four sides against the
 * parent's y rotation through facesTriangle. From that check it tints a marker, and the "tutorial"
 * preference and the triggered flag decide whether the parent keeps moving. OnTriggerEnter uses
 * the same check to fill one of four slots and score, to apply a penalty, or to end the round. All
 * shared game state lives on the Init component of the object tagged init, which each step looks
 * up again.
 */
using UnityEngine;

public class collision : MonoBehaviour
{
		/// <summary>
		/// The object tagged maincube: its y rotation defines the four sides, and its x/z position
		/// is the movement target.
		/// </summary>
		private GameObject cube;
		/// <summary>
		/// The parent object, whose y rotation each cube side must match in facesTriangle.
		/// </summary>
		private GameObject triangle;
		/// <summary>
		/// big1 to big4 show which of the four slots are filled (activeSelf), and backbig1 to
		/// backbig4 are shown and hidden alongside them. Side i lines up with big(i+2), wrapping so
		/// that side 3 maps to big1.
		/// </summary>
		private GameObject big1;
		private GameObject big2;
		private GameObject big3;
		private GameObject big4;
		private GameObject backbig1;
		private GameObject backbig2;
		private GameObject backbig3;
		private GameObject backbig4;
		/// <summary>
		/// Starts false only when the "tutorial" preference is 0, and turns true once this trigger
		/// touches Init.tut. While it is true in that mode, a piece that is not lined up with a
		/// free slot stops moving.
		/// </summary>
		private bool triggered;
		public Texture2D txt;
		// Use this for initialization
		void Start ()
		{
				if (PlayerPrefs.GetInt ("tutorial") == 0)
						triggered = false;
				else
						triggered = true;
				// Slot references are copied once here, so Init must already hold them when this
				// Start runs; later reassignment of Init's fields is not picked up.
				big1 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big1;
				big2 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big2;
				big3 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big3;
				big4 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().big4;
				backbig1 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig1;
				backbig2 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig2;
				backbig3 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig3;
				backbig4 = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().backbig4;
				cube = GameObject.FindGameObjectWithTag ("maincube");
				triangle = transform.parent.gameObject;
				// Child 5's renderer is hidden from the start. Child 6's first child is the marker
				// that Update tints white when the piece is aligned with a free slot, and back to
				// mainCol otherwise.
				transform.parent.GetChild (5).transform.GetComponent<Renderer> ().enabled = false;
				transform.parent.GetChild (6).GetChild (0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// notFacing counts the sides that do not face the triangle. It is reset to 0 on a
				// match, and the loop breaks, so it reaches 4 only when none of the four sides
				// lines up.
				int notFacing = 0;
				// Side i sits at cube y + 45 + 90·i, so a cube at 0 degrees has sides at 45, 135,
				// 225 and 315.
				for (int i = 0; i < 4; i++) {
						if (facesTriangle (convertAngle (cube.transform.eulerAngles.y + 45 + i * 90))) {
								notFacing = 0;
								// Aligned with a free slot: the marker turns white and, with the
								// preference at 0, blink hides and the piece keeps advancing
								// whatever triggered holds.
								if ((i == 0 && !big2.activeSelf) || (i == 1 && !big3.activeSelf) || (i == 2 && !big4.activeSelf) || (i == 3 && !big1.activeSelf)) {
										transform.parent.GetChild (6).GetChild (0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", Color.white);
										if (PlayerPrefs.GetInt ("tutorial") == 0) {
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().blink.SetActive (false);
												// Scaling by deltaTime makes the step per second
												// rather than per frame. Only x and z follow the
												// cube, y keeps the piece's height, and MoveTowards
												// never overshoots the target.
												float step = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed * Time.deltaTime;
												transform.parent.transform.position = Vector3.MoveTowards (transform.parent.transform.position, new Vector3 (cube.transform.position.x, transform.parent.transform.position.y, cube.transform.position.z), step);
										}
								} else {
										// Aligned with a filled slot: with the preference at 0,
										// the piece advances only until triggered is set, and
										// blink is shown.
										if (PlayerPrefs.GetInt ("tutorial") == 0) {
												if (!triggered) {
														float step = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed * Time.deltaTime;
														transform.parent.transform.position = Vector3.MoveTowards (transform.parent.transform.position, new Vector3 (cube.transform.position.x, transform.parent.transform.position.y, cube.transform.position.z), step);
												}
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().blink.SetActive (true);
										}
										transform.parent.GetChild (6).GetChild (0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
								}
								break;
						} else
								notFacing++;
				}
				// No side lines up, which is handled exactly like alignment with a filled slot.
				if (notFacing == 4) {
						if (PlayerPrefs.GetInt ("tutorial") == 0) {
								if (!triggered) {
										float step = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed * Time.deltaTime;
										transform.parent.transform.position = Vector3.MoveTowards (transform.parent.transform.position, new Vector3 (cube.transform.position.x, transform.parent.transform.position.y, cube.transform.position.z), step);
								}
								GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().blink.SetActive (true);
						}
						transform.parent.GetChild (6).GetChild (0).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
				}
				// Child 3's line links this piece to another trCont object within 100 units. If
				// several qualify, the last one enumerated wins; if none do, the line keeps its
				// previous points.
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("trCont")) {
						if (obj.transform != transform.parent && Vector3.Distance (obj.transform.position, transform.position) < 100) {
								transform.parent.GetChild (3).GetComponent<LineRenderer> ().SetPosition (0, new Vector3 (obj.transform.localPosition.x, -2, obj.transform.localPosition.z));
								transform.parent.GetChild (3).GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (transform.parent.transform.localPosition.x, -2, transform.parent.transform.localPosition.z));
						}
				}
				// Child 2's line runs from the origin to the piece's x/z position at height 0.
				transform.parent.GetChild (2).GetComponent<LineRenderer> ().SetPosition (0, Vector3.zero);
				transform.parent.GetChild (2).GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (transform.parent.transform.position.x, 0, transform.parent.transform.position.z));
				// With the preference non-zero the piece always advances, whatever the alignment.
				// The moves above run only when it is 0, so no frame moves the piece twice.
				if (PlayerPrefs.GetInt ("tutorial") != 0) {
						float step = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed * Time.deltaTime;
						transform.parent.transform.position = Vector3.MoveTowards (transform.parent.transform.position, new Vector3 (cube.transform.position.x, transform.parent.transform.position.y, cube.transform.position.z), step);
				}
		}

		/// <summary>
		/// Wraps once by 360. Inputs are eulerAngles.y (0 to under 360) plus 45 to 315, so they lie
		/// between 45 and under 675, and one subtraction brings them under 360. For example, 350 +
		/// 45 + 270 = 665 becomes 305.
		/// </summary>
		float convertAngle (float angle)
		{
				if (angle >= 360)
						angle -= 360;
				return angle;
		}

		/// <summary>
		/// A touch on Init.tut only sets triggered, and any touch while gover is active is ignored.
		/// </summary>
		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject != GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().tut) {
						if (!GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().gover.activeSelf) {
								// Disables the collider on child 0, the same child whose collision
								// component the trCont loops below switch off.
								transform.parent.transform.GetChild (0).transform.GetComponent<Collider> ().enabled = false;
								// Touching a slot object directly is a failed contact. Every
								// filled slot blinks through mirkseti, its backbig hides, and the
								// number of filled slots is later subtracted from the score.
								if (other.gameObject == big1 || other.gameObject == big2 || other.gameObject == big3 || other.gameObject == big4) {
										int filled = 0;
										if (big1.activeSelf) {
												big1.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
												backbig1.SetActive (false);
												filled++;
										}
										if (big2.activeSelf) {
												big2.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
												backbig2.SetActive (false);
												filled++;
										}
										if (big3.activeSelf) {
												big3.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
												backbig3.SetActive (false);
												filled++;
										}
										if (big4.activeSelf) {
												big4.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
												backbig4.SetActive (false);
												filled++;
										}
										// rollerStep counts failures that break a combo of 4 or
										// more; the roller achievement below needs at least 2 of
										// them.
										if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo >= 4)
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().rollerStep++;
										// fail counts failures since the last completed set, which
										// resets it to 0, so the 5 and 10 achievements fire at
										// exactly those streak lengths.
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail++;
										if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail == 5)
												Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_FAIL_5", true);
										else if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail == 10)
												Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_FAIL_10", true);
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo10 = false;
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().triangles50 = 0;
										GameObject.FindGameObjectWithTag ("dd").GetComponent<soundFade> ().PlayFail ();
										// The score drops by one per filled slot and is clamped at
										// 0. For example, a score of 2 with 3 filled slots gives
										// -1, which is stored as 0.
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score -= filled;
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score = Mathf.Max (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score, 0);
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().handleScore (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score);
				
										// Resets every mini indicator (tags mini1 to mini4, four
										// children each) back to mainCol.
										for (int k=1; k<5; k++) {
												for (int m=0; m<4; m++) {
														GameObject.FindGameObjectWithTag ("mini" + k).transform.GetChild (m).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
												}
										}

										// The piece is not destroyed on this path. Instead,
										// sprogimas1 on child 6 is enabled, and with the
										// preference at 0 Init.restartTriangle(null) is called.
										transform.parent.transform.GetChild (6).transform.GetComponent<sprogimas1> ().enabled = true;
										GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo = 0;
										if (PlayerPrefs.GetInt ("tutorial") == 0)
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().restartTriangle (null);
								} else {
										// j counts the sides tested since the last match. A match
										// sets it to 0 and breaks, so j ends at 4 only when no
										// side faced the piece.
										int j = 0;
										for (int i = 0; i < 4; i++) {
												j++;
												if (facesTriangle (convertAngle (cube.transform.eulerAngles.y + 45 + i * 90))) {
														// A match adds incre to the score and counts toward
														// the 50-triangle achievement, which is reset by
														// every failure.
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().triangles50++;
														if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().triangles50 == 50)
																Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_TRIANGLES_50", true);
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score += GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().incre;
														j = 0;
														GameObject.FindGameObjectWithTag ("dd").GetComponent<soundFade> ().PlayConnect ();
														// If the matched slot is already active, nothing is
														// activated, yet the score and the Destroy below
														// still happen.
														if (i == 3) {
																if (!big1.activeSelf) {
																		big1.SetActive (true);
																		backbig1.SetActive (true);
																		big1.transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																		for (int k=0; k<4; k++)
																				GameObject.FindGameObjectWithTag ("mini1").transform.GetChild (k).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																}
														} else if (i == 0) {
																if (!big2.activeSelf) {
																		big2.SetActive (true);
																		backbig2.SetActive (true);
																		big2.transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																		for (int k=0; k<4; k++)
																				GameObject.FindGameObjectWithTag ("mini2").transform.GetChild (k).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																}
														} else if (i == 1) {
																if (!big3.activeSelf) {
																		big3.SetActive (true);
																		backbig3.SetActive (true);
																		big3.transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																		for (int k=0; k<4; k++)
																				GameObject.FindGameObjectWithTag ("mini3").transform.GetChild (k).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																}
														} else if (i == 2) {
																if (!big4.activeSelf) {
																		big4.SetActive (true);
																		backbig4.SetActive (true);
																		big4.transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																		for (int k=0; k<4; k++)
																				GameObject.FindGameObjectWithTag ("mini4").transform.GetChild (k).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol]);
																}
														}
														// All four slots filled completes a set: the speed
														// is saved in prevSpeed, cubeRestart is flagged,
														// combo grows and the failure streak clears.
														if (big1.activeSelf && big2.activeSelf && big3.activeSelf && big4.activeSelf) {
																GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().prevSpeed = GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed;
																GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cubeRestart = true;
																GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo++;
																GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail = 0;
																// The roller achievement needs a combo of 4 or more
																// after at least two combo-breaking failures;
																// rollerStep restarts at 0 once it fires.
																if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().rollerStep >= 2 && GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo >= 4) {
																		Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_ROLLER", true);
																		GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().rollerStep = 0;
																}
																GameObject.FindGameObjectWithTag ("dd").GetComponent<soundFade> ().PlayCombo ();
																// The bonus and the combo display start only at the
																// third consecutive set.
																if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo > 2) {
																		if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo >= 10) {
																				Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_COMBO_10", true);
																				// combo10 is cleared by every failure and by a miss
																				// on an empty board. The clean variant therefore
																				// fires only if the flag is still set at combo 10 or
																				// more, and clearing it afterwards keeps it from
																				// firing again.
																				if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo10) {
																						Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_COMBO_10_CLEAN", true);
																						GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo10 = false;
																				}
																		} else if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo == 5)
																				Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_COMBO_5", true);
																		// The bonus is 5 per combo step, capped at 10 steps:
																		// combo 3 adds 15, and combo 12 adds 50.
																		GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score += Mathf.Min (10, GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo) * 5;
																		// The sprite shows one eighth of its texture height.
																		// The offset (10 - min(10, combo)) * 0.125 goes from
																		// 0.875 at combo 3 down to 0 at combo 10 and above,
																		// which gives eight rows.
																		GameObject.FindGameObjectWithTag ("combo").transform.GetChild (0).GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", new Vector2 (0, (10 - Mathf.Min (10, GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo)) * 0.125f));
																		GameObject.FindGameObjectWithTag ("combo").transform.GetChild (0).GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", new Vector2 (1f, 0.125f));
																		GameObject.FindGameObjectWithTag ("combo").transform.GetComponent<Animation> ().Play ("combo");
																}

														
														}
														// Destroy takes effect at the end of the frame, so
														// the handleScore call and the break below still
														// run.
														Destroy (transform.parent.gameObject);
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().handleScore (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score);
														break;
												}
										}
										// A miss with every slot empty. With the preference
										// non-zero the game ends. Otherwise every piece has
										// collision disabled and sprogimas1 enabled, the slots are
										// emptied and Init.restartTriangle(null) is called.
										if (j == 4 && !big1.activeSelf && !big2.activeSelf && !big3.activeSelf && !big4.activeSelf) {
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo10 = false;
												if (PlayerPrefs.GetInt ("tutorial") != 0) {
														// End of game: speed resets to 7, cubeRestart
														// clears, and every trCont piece has collision
														// disabled and sprogimas enabled on child 6.
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().speed = 7;
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().cubeRestart = false;
														GetComponent<collision> ().enabled = false;
														transform.parent.transform.GetChild (6).transform.GetComponent<sprogimas> ().enabled = true;
														foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("trCont")) {
																obj.transform.GetChild (0).transform.GetComponent<collision> ().enabled = false;
																obj.transform.GetChild (6).transform.GetComponent<sprogimas> ().enabled = true;
														}
														big1.SetActive (false);
														big2.SetActive (false);
														big3.SetActive (false);
														big4.SetActive (false);
														backbig1.SetActive (false);
														backbig2.SetActive (false);
														backbig3.SetActive (false);
														backbig4.SetActive (false);
														// The two score thresholds are checked
														// independently, so a score of 500 or more unlocks
														// both.
														if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score >= 500)
																Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_SCORE_500", true);
														if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score >= 100)
																Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_SCORE_100", true);

														GameObject.FindGameObjectWithTag ("dd").GetComponent<soundFade> ().PlayOver ();
														// The game is paused, and the pause, finger and
														// blink objects are hidden.
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paused = true;
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().pause.SetActive (false);
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().finger.SetActive (false);
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().blink.SetActive (false);
												} else {
														foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("trCont")) {
																obj.transform.GetChild (0).transform.GetComponent<collision> ().enabled = false;
																obj.transform.GetChild (6).transform.GetComponent<sprogimas1> ().enabled = true;
														}
												
														big1.SetActive (false);
														big2.SetActive (false);
														big3.SetActive (false);
														big4.SetActive (false);
														backbig1.SetActive (false);
														backbig2.SetActive (false);
														backbig3.SetActive (false);
														backbig4.SetActive (false);
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().restartTriangle (null);
												}
										} else if (j == 4) {
												int filled = 0;
												if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo >= 4)
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().rollerStep++;
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().triangles50 = 0;
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail++;
												if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail == 5)
														Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_FAIL_5", true);
												else if (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().fail == 10)
														Prime31.PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_FAIL_10", true);
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo10 = false;
												if (big1.activeSelf) {
														big1.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
														backbig1.SetActive (false);
														filled++;
												}
												if (big2.activeSelf) {
														big2.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
														backbig2.SetActive (false);
														filled++;
												}
												if (big3.activeSelf) {
														big3.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
														backbig3.SetActive (false);
														filled++;
												}
												if (big4.activeSelf) {
														big4.transform.GetComponent<mirksejimas> ().mirkseti (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().jointCol [Waterfall.whichCol], Color.white);
														backbig4.SetActive (false);
														filled++;
												}
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score -= filled;
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score = Mathf.Max (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score, 0);
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().handleScore (GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().score);
										
												for (int k=1; k<5; k++) {
														for (int m=0; m<4; m++) {
																GameObject.FindGameObjectWithTag ("mini" + k).transform.GetChild (m).transform.GetComponent<Renderer> ().material.SetColor ("_Color", GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().mainCol [Waterfall.whichCol]);
														}
												}
												GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().combo = 0;
												transform.parent.transform.GetChild (6).transform.GetComponent<sprogimas1> ().enabled = true;
												if (PlayerPrefs.GetInt ("tutorial") == 0)
														GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().restartTriangle (null);
												GameObject.FindGameObjectWithTag ("dd").GetComponent<soundFade> ().PlayFail ();

										}
								}
						}
				} else {
						triggered = true;
				}
		}
	
		/// <summary>
		/// Returns true when sideAngle lies within ±paklaida of the parent's y rotation, with both
		/// angles in degrees from 0 to under 360.
		/// </summary>
		bool facesTriangle (float sideAngle)
		{
				// Near the 0/360 seam, the side is shifted by 360. With the parent at 355, a side
				// at 5 and a tolerance of 10, 365 falls inside 345 to 365 and matches.
				if (triangle.transform.eulerAngles.y >= 345 && sideAngle >= 0 && sideAngle <= 15) {
						if (sideAngle + 360 >= triangle.transform.eulerAngles.y - GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida)
								if (sideAngle + 360 <= triangle.transform.eulerAngles.y + GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida)
										return true;
						return false;
				} else if (triangle.transform.eulerAngles.y <= 15 && sideAngle >= 345) {
						if (sideAngle >= triangle.transform.eulerAngles.y - GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida + 360)
								if (sideAngle <= triangle.transform.eulerAngles.y + GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida + 360)
										return true;
						return false;
				} else {
						// Away from the seam this is a plain range check; the shifts above apply
						// only within 15 degrees of 0 or 360.
						if (sideAngle >= triangle.transform.eulerAngles.y - GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida)
								if (sideAngle <= triangle.transform.eulerAngles.y + GameObject.FindGameObjectWithTag ("init").GetComponent<Init> ().paklaida)
										return true;
						return false;
				}
		}

}
