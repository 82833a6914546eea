using UnityEngine;

/// <summary>
/// Enabled on every triangle's piece at game over: the same burst as sprogimas1, then the game-over
/// transition starts once for all the triangles, and the triangle is destroyed.
/// </summary>
public class sprogimas : MonoBehaviour
{
	private float laikas = 0;

	void Update ()
	{
		laikas += Time.deltaTime;
		transform.localScale = transform.localScale + new Vector3(1, 1, 1) * (Time.deltaTime * 5f);
		if(laikas >= 0.3f){
			// The first triangle to finish starts the transition; gameOver is set at once, so the
			// others leave it alone.
			if(GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().gameOver == false){
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().enabled = true;
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().animControl.GetComponent<animControl>().gameOver = true;
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.transform.GetChild(0).transform.GetComponent<Renderer>().material.SetColor("_Color", GameObject.FindGameObjectWithTag("init").GetComponent<Init>().mainCol[Waterfall.whichCol]);
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.SetActive(true);
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().Play("start_effect");
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().effect.GetComponent<Animation>().PlayQueued("end_effect");
				Waterfall.skaitliukas++;
			}
			Destroy(transform.parent.gameObject);
		}
	}
}
