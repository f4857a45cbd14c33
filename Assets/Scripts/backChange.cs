/*
 * Sets this object's material to info1, info2 or info3 for pages 1 to 3; any other page changes
 * nothing.
 */
using UnityEngine;

public class backChange : MonoBehaviour {
			
	public Material info1;
	public Material info2;
	public Material info3;

	void changeMaterial (int page){
		if(page == 1){
			gameObject.renderer.material = info1;
	
		}else if(page == 2){
			gameObject.renderer.material = info2;
			
		}else if(page == 3){
			gameObject.renderer.material = info3;
			
		}
		
	}
	
}
