/*
 * Static helpers that rescale sizes and positions authored for a 960x640 layout to the current
 * screen, plus back-key and network-reachability checks.
 */
using UnityEngine;
public class Utils {

	/// <summary>
	/// Maps a 960-wide layout x to pixels: 480 on a 1920-wide screen gives 960.
	/// </summary>
	public static float getX(float valX){
		float valPercent = (valX/960)*100;
		return ((valPercent)/100)*Screen.width;
	}

	public static float getY(float valY){
		float valPercent = (valY/640)*100;
		return ((valPercent)/100)*Screen.height;
	}

	public bool isBackKeyPressed(){
		return Input.GetKeyDown(KeyCode.Escape);
	}

	public static float percX(float valX){
		float valPercent = (valX/960)*100;
		return ((valPercent)/100)*Screen.width;
	}
	
	public static float percY(float valY){
		float valPercent = (valY/640)*100;
		return ((valPercent)/100)*Screen.height;
	}

	/// <summary>
	/// Scales x by (640/960) times the screen aspect; on a 960x640 screen the factor is 1, on
	/// 1920x1080 it is about 1.19.
	/// </summary>
	public static Vector3 getVector3(Vector3 vect){
		vect.x=((vect.x*640)/960.0f)*Screen.width/Screen.height;
		return vect;
	}

	/// <summary>
	/// Applies the same factor to the local x scale and x position only; y and z stay as they are.
	/// </summary>
	public static void makeMultiresObject(Transform obj){
		float x = obj.localScale.x;
		float y = obj.localScale.y;
		float finalX = ((x*640)/960)*((float)Screen.width/(float)Screen.height);
		float finalY = ((y*960)/640)*((float)Screen.width/(float)Screen.height);
		obj.localScale = new Vector3(finalX,obj.localScale.y,obj.localScale.z);
		float localPosX=(obj.localPosition.x*640)/960*(float)Screen.width/(float)Screen.height;
		obj.localPosition=new Vector3(localPosX,
		                              obj.localPosition.y,
		                              obj.localPosition.z);
	}


	public static float getMultiObjectX(Transform obj){
		float x = obj.localScale.x;
		float finalX = ((x*640)/960)*((float)Screen.width/(float)Screen.height);
		return finalX;
	}

	public static float getMultiObjectY(Transform obj){
		float y = obj.localScale.y;
		float finalY = ((y*960)/640)*((float)Screen.height/(float)Screen.width);
		return finalY;
	}
		
	/// <summary>
	/// Same idea for an 800x480 layout: the factor 0.6 times aspect is 1 on an 800x480 screen.
	/// </summary>
	public static float getMultiObjPosX(float x){
		float finalX=x*480f/800f*Screen.width/Screen.height;
		return finalX;
	}

	/**
 * 
 * Used for internet check
 **/
	
	public static bool isInternetConnected() {
		// 1
		if (Application.internetReachability ==
			NetworkReachability.ReachableViaCarrierDataNetwork) return true;
		// 2	
		if (Application.internetReachability ==
			NetworkReachability.ReachableViaLocalAreaNetwork) return true;
		// 3	
		return false; 
	} 
}
