using UnityEngine;

/// <summary>
/// A horizontal drag turns the cube, and backcube with it, about the vertical axis: a drag across
/// the whole screen width is one full turn, and to the right raises the yaw.
/// </summary>
public class RotateCube : MonoBehaviour
{
	private bool dragging = false;
	private float lastX;

	void Update ()
	{
		if(Input.GetMouseButton(0)){
			if(dragging){
				float turn = (Input.mousePosition.x - lastX) / Screen.width * 360f;
				transform.Rotate(new Vector3(0, turn, 0));
				GameObject.FindGameObjectWithTag("init").GetComponent<Init>().backcube.transform.Rotate(new Vector3(0, turn, 0));
			}
			dragging = true;
			lastX = Input.mousePosition.x;
		}else{
			dragging = false;
		}
	}
}
