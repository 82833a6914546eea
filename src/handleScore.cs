using UnityEngine;

/// <summary>
/// One digit of a score display, shown by the texture offset on a sheet of the ten digits.
/// </summary>
public class handleScore : MonoBehaviour
{
	/// <summary>
	/// Which digit of the score this shows: 0 for ones, 1 for tens, and so on.
	/// </summary>
	public int place;

	public void scoreHandle(int sc){
		for(int i = 0; i < place; i++){
			sc /= 10;
		}
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(0.1f, 1f));
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2((sc % 10) * 0.1f, 0));
	}
}
