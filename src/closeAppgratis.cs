/*
 * close hides each direct child, while this object itself stays active.
 */
using UnityEngine;

public class closeAppgratis : MonoBehaviour {

	public void close() {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
