using UnityEngine;
using System.Collections;

/// <summary>
/// A filled slot that blinks after a miss, then is cleared.
/// </summary>
public class mirksejimas : MonoBehaviour
{
	/// <summary>
	/// Blinks between the two colours three times in 0.3 s of game time, then hides the slot.
	/// </summary>
	public void mirkseti(Color pirma, Color antra){
		StartCoroutine(mirksi(pirma, antra));
	}
	
	IEnumerator mirksi(Color pirma, Color antra){
		for(int i = 0; i < 6; i++){
			transform.GetComponent<Renderer>().material.SetColor("_Color", i % 2 == 0 ? antra : pirma);
			yield return new WaitForSeconds(0.05f);
		}
		gameObject.SetActive(false);
	}
}
