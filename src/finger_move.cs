/*
 * Swings the object sideways without end. OnEnable resets it to x 0.5, and each frame it eases 9%
 * of the way toward 0.19 or 0.81. Those targets lie just past the 0.2 and 0.8 flip points, so each
 * flip is reached.
 */
using UnityEngine;

public class finger_move : MonoBehaviour {
		bool toleft=true;
		void OnEnable(){
				transform.position=new Vector3(0.5f,transform.position.y,0);
				toleft=true;
		}
		void Update () {
				if(toleft){
						transform.position = new Vector2(Mathf.Lerp(transform.position.x,0.19f,0.09f),transform.position.y);
						if(transform.position.x<0.2)
								toleft=false;
				}else{
						transform.position = new Vector2(Mathf.Lerp(transform.position.x,0.81f,0.09f),transform.position.y);
						if(transform.position.x>0.8)
								toleft=true;
				}
		}
}
