/*
 * Deactivates the assigned popup GameObject whenever closePopUp is called.
 */
using UnityEngine;

public class BatchPopupClose : MonoBehaviour
{
	public GameObject popup;
	
	public void closePopUp(){
		popup.SetActive(false);
	}
}
