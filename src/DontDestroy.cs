/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of any later
 * duplicate, exposing the kept one through Instance.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	private static DontDestroy instance;
	
	public static DontDestroy Instance{
	   get { return instance; }
	}
	
	void Awake ()
	{
	   if(instance == null){
		   instance = this;
		   DontDestroyOnLoad(this.gameObject);
	   }else{
		   if(instance != this){
			   Destroy(this.gameObject);
		   }
	   }
	}
}
