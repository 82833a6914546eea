using UnityEngine;
using Batch;
using UnityEngine.UI;
using System.Collections.Generic;

public class BatchScript : MonoBehaviour
{
	public BatchPlugin BatchPlugin;
	public GameObject Appgratis;

	public GameObject fonas;
	public GameObject redeem;
	public GameObject redeem_yes;
	public GameObject redeem_no;
	public GameObject restore;
	public GameObject restore_no;

	public GameObject restore_yes;
	
	public Text tekstas;
	
	/// <summary>
	/// Configuration is set before StartPlugin; the callbacks below report redeem and restore
	/// results.
	/// </summary>
	void Start(){
	    //Sender ID for GCM. Check for details on iOS MD https://batch.com/docs/engagement/push#ios-configure-my-project-for-push-notifications
	    BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID"; //Returns the Push module instance

	    // On Android, ads are loaded at Activity start. Preventing this to allow precaching after Batch.start on iOS
	    BatchPlugin.Ads.AutoLoad = false; //Returns the Ads module instance
	   
	    //Optional call who allows you to load ad informations, or to start them automatically
	    BatchPlugin.Ads.Setup();

	    //Create your configuration. Check the iOS/Android Getting Started guide here http://batch.com/documentation to learn where to find your API Keys
	    Batch.Config config = new Batch.Config();
	    config.AndroidAPIKey =  "YOUR_BATCH_ANDROID_API_KEY";
	   

	    //Start the plugin with this configuration
	    BatchPlugin.StartPlugin(config);
	    

		// Setting the notification callback
	    BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
	    BatchPlugin.Unlock.RedeemCodeFailed += BatchRedeemCodeFailed;
	    // Restore() only shows the waiting panel, and these events then replace it with a result.
	    BatchPlugin.Unlock.RestoreSuccess += BatchRestoreSuccess;
	    BatchPlugin.Unlock.RestoreFailed += BatchRestoreFailed;
    }
    
    /// <summary>
    /// Hides every child of Appgratis except the last, which is shown. With 4 children, indices 0-2
    /// are hidden and 3 is shown. Appgratis needs at least one child.
    /// </summary>
    private void turnOffAll(){
	    for(int y = 0; y < Appgratis.transform.childCount - 1; y++){
		    Appgratis.transform.GetChild(y).gameObject.SetActive(false);
	    }
	    Appgratis.transform.GetChild(Appgratis.transform.childCount - 1).gameObject.SetActive(true);
	    fonas.SetActive(true);
    }
    
    public void Restore(){
		turnOffAll();
		restore.SetActive(true);
		BatchPlugin.Unlock.Restore();
	}
	
	public void RedeemCode(string code) {
		turnOffAll();
		redeem.SetActive(true);
		BatchPlugin.Unlock.RedeemCode(code);
	}
	
	
	void BatchRedeemAutomaticOffer(Offer offer)
	{
			// Stays empty when the offer has no features, so the result text is blank.
			string txt = string.Empty;
	       //iterate over all features
	        foreach (Feature feature in offer.Features)
	        {
	            txt = offer.AdditionalParameters["reward_message"];
	            
	            string reference = feature.Reference;
	            if(reference == "AD_FREE_MODE"){
		            
		            // An "ads" value of 1 turns on ad-free mode. It is saved right away so it
		            // persists across restarts.
		            PlayerPrefs.SetInt("ads", 1);
						PlayerPrefs.Save();
				            break;
	            }
	        }
	        // Panels are reset before the result is shown, so reversing the order could hide a
	        // result panel that is a child of Appgratis.
	        turnOffAll();
	        tekstas.text = txt;
	        redeem_yes.SetActive(true);
	}
	
	
	void BatchRedeemCodeFailed(string code, FailReason reason, CodeErrorInfo infos)
	{
		turnOffAll();
		redeem_no.SetActive(true);
	}
	
	
	/// <summary>
	/// Every restored AD_FREE_MODE feature sets the ad-free flag.
	/// </summary>
	void BatchRestoreSuccess(List<Feature> features)
	{
		//iterate over all features
		foreach (Feature feature in features)
		{
			string reference = feature.Reference;
			if(reference == "AD_FREE_MODE"){
		            
		            PlayerPrefs.SetInt("ads", 1);
						PlayerPrefs.Save();
						
	            }
		}
		// Any restored feature shows the success panel, even when none is AD_FREE_MODE. An empty
		// list shows restore_no.
		if(features.Count > 0){
			turnOffAll();
			restore_yes.SetActive(true);
		}else{
			turnOffAll();
			restore_no.SetActive(true);
		}
	}
	
    void BatchRestoreFailed(Batch.FailReason reason)
	{
		turnOffAll();
		restore_no.SetActive(true);
	}
}
