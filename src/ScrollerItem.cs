/*
 * Scales its object up by zoomScaleFactor in x and y while isZoomed is set, and back to the scale
 * captured in Start when enableDefaultScale is set. Each frame it moves by the fixed fraction
 * smoothZoomTime, not scaled by frame time.
 */
using UnityEngine;

public class ScrollerItem : MonoBehaviour {
	public float zoomScaleFactor=1.5f;
	public float smoothZoomTime=0.5f;
	public bool isZoomed=false;
	Vector3 oldScale;
	public bool enableDefaultScale;
	public int IndexID;
	// Use this for initialization
	void Start () {
		oldScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (isZoomed) {
			Vector3 zoomScale = new Vector3(oldScale.x * zoomScaleFactor,oldScale.y * zoomScaleFactor,oldScale.z);
			transform.localScale = Vector3.Slerp (transform.localScale,zoomScale,smoothZoomTime);
		} else  if (enableDefaultScale) {
			transform.localScale =Vector3.Slerp(transform.localScale,oldScale,smoothZoomTime);
		} 
	}


}
