/*
 * Static helpers that scale values laid out for a 960x640 reference screen to the current screen,
 * adjust a Transform's x scale and x position by the screen aspect ratio, and report back-key and
 * network state. Every call reads Screen.width and Screen.height at that moment, so results follow
 * the current resolution.
 */
using UnityEngine;

namespace Ninja
{
    public class Utils 
    { 
	    public static float getX(float valX) 
	    { 
		    // The percent steps cancel out, so the result is valX / 960 * Screen.width; for
		    // example, 480 on a 1920-wide screen gives 960.
		    float valPercent = (valX / 960f) * 100; 
		    return (valPercent / 100) * Screen.width; 
	    } 
	    public static float getY(float valY) 
	    { 
		    float valPercent = (valY / 640f) * 100; 
		    return (valPercent / 100) * Screen.height; 
	    }
    
        public bool isBackKeyPressed()
        {
            // True only in the frame the Escape key goes down, not while it is held.
            return Input.GetKeyDown(KeyCode.Escape);
        }

        public static float percX(float valX)
        {
            float valPercent = (valX / 960f) * 100;
            return (valPercent / 100) * Screen.width;
        }
        public static float percY(float valY)
        {
            float valPercent = (valY / 640f) * 100;
            return (valPercent / 100) * Screen.height;
        }
        public static Vector3 getVector3(Vector3 vect)
        {
            // The factor 640/960 times width/height equals 1 on a 960x640 screen, so x is
            // unchanged there; on 1920x1080, x = 3 becomes 2 and then about 3.56. y and z pass
            // through untouched.
            vect.x = ((vect.x * 640f) / 960);
            vect.x = vect.x * Screen.width / Screen.height;
            return vect;
        }
        public static void makeMultiresObject(Transform obj)
        {
            float X = obj.localScale.x;
            float Y = obj.localScale.y;

            float newX = X * 640f / 960;
            newX = newX * Screen.width / Screen.height;

            float newY = Y * 960f / 640;
            newY = newY * Screen.width / Screen.height;

            // Only the x scale is replaced; y and z keep their current values.
            obj.localScale = new Vector3(newX, obj.localScale.y, obj.localScale.z);

            float newXPos = obj.localPosition.x * 640f / 960;
            newXPos = newXPos * Screen.width / Screen.height;

            obj.localPosition = new Vector3(newXPos, obj.localPosition.y, obj.localPosition.z);
        }

        public static float getMultiObjectX(Transform obj)
        {
            float X = obj.localScale.x;            
            float newX = X * 640f / 960;
            newX = newX * Screen.width / Screen.height;
            return newX;
        }

        public static float getMultiObjectY(Transform obj)
        {            
            float Y = obj.localScale.y;           
            float newY = Y * 960f / 640;
            // Unlike the x helpers, this multiplies by height/width, so on a 960x640 screen 1.5
            // and 640/960 cancel and y is returned unchanged.
            newY = newY * Screen.height / Screen.width;
            return newY;
        }

        public static float getMultiObjPosX(float x)
        {
            // Uses an 800x480 reference instead of 960x640, so the value is unchanged only on an
            // 800x480-proportioned screen.
            float newXPos = x * 480f / 800;
            newXPos = newXPos * Screen.width / Screen.height;
            return newXPos;
        } 

        public static bool isInternetConnected()
        {
            // Returns true for either LAN or carrier reachability and false for NotReachable.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                return true;
            else
                return false;
        } 
    }
} 
