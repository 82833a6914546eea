using UnityEngine;

/// <summary>
/// Enabled on a triangle's piece after a miss: the piece grows for 0.3 s of game time, then the
/// triangle is destroyed.
/// </summary>
public class sprogimas1 : MonoBehaviour
{
	private float laikas = 0;

	void Update ()
	{
		laikas += Time.deltaTime;
		transform.localScale = transform.localScale + new Vector3(1, 1, 1) * (Time.deltaTime * 5f);
		if(laikas >= 0.3f){
			Destroy(transform.parent.gameObject);
		}
	}
}
