/*
 * Keeps its first instance across scene loads using its own static field and destroys the
 * GameObject of any later copy.
 */
using UnityEngine;

public class DontDestroy1 : MonoBehaviour
{
	private static DontDestroy1 instance;
	
	public static DontDestroy1 Instance{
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
