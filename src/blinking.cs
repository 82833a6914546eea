/*
 * Shows the GUITexture for the first half-second of each cycle, then hides it until the timer
 * passes one second.
 */
using UnityEngine;

public class blinking : MonoBehaviour {

	float timeToBlink = 0;
	void Update () {
		timeToBlink += Time.deltaTime;
		if (timeToBlink >= .5f) {
			transform.GetComponent<GUITexture>().enabled = false;
		} else {
			transform.GetComponent<GUITexture>().enabled = true;
		}
		if (timeToBlink > 1f) {
			timeToBlink = 0;
		}
	}
}
