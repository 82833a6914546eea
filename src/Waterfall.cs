using UnityEngine;

/// <summary>
/// The palette index and the interstitials shown between games.
/// </summary>
public static class Waterfall
{
	/// <summary>
	/// Index into Init.mainCol and Init.jointCol.
	/// </summary>
	public static int whichCol = 0;
	
	/// <summary>
	/// Game overs since the last interstitial.
	/// </summary>
	public static int skaitliukas = 0;
	
	/// <summary>
	/// Shows an interstitial through the Batch plugin on "dd", unless the game is ad-free ("ads" is
	/// 1) or the AdsTimer is still counting since the last one.
	/// </summary>
	public static void showInterstitial(){
		if(PlayerPrefs.GetInt("ads") != 1 && !GameObject.FindGameObjectWithTag("dd").GetComponent<AdsTimer>().enabled){
			GameObject.FindGameObjectWithTag("dd").GetComponent<Batch.BatchPlugin>().Ads.ShowInterstitial();
			skaitliukas = 0;
			GameObject.FindGameObjectWithTag("dd").GetComponent<AdsTimer>().enabled = true;
		}
	}
}
