using UnityEngine;

public class AdsTimer : MonoBehaviour {
	public float timer;
	
	/// <summary>
	/// Counts seconds while the component is enabled.
	/// </summary>
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// After 45 accumulated seconds the timer returns to 0 and the component turns itself off
		// until something enables it again.
		if(timer >= 45){
			timer = 0;
			GetComponent<AdsTimer>().enabled = false;
		}
	}
}
