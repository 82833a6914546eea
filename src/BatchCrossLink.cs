/*
 * Hides the popup, logs a download event, then opens the fixed store search link.
 */
using UnityEngine;
using Prime31;

public class BatchCrossLink : MonoBehaviour
{
	public GameObject popup;
	
	public static string linkas = "market://search?q=pub:UAB Seltenix";
	
	public void openLink(){
		FlurryAnalytics.logEvent("Download");
		popup.SetActive(false);
		Application.OpenURL(linkas);
	}
}
