/*
 * Eases this object's x and y scale toward zoomScaleFactor times its starting scale while isZoomed
 * is set, or back to the starting scale when enableDefaultScale is set.
 */
using UnityEngine;

public class ScrollViewItem : MonoBehaviour {

	public bool isZoomed;
	public float zoomScaleFactor=1.5f;
	public float smoothZoomTime=0.5f;
	private Vector3 oldScale;
	public bool enableDefaultScale;

	public int IndexID;

	// Use this for initialization
	void Start () {
		oldScale = transform.localScale;
	}

	// Update is called once per frame
	void Update () {

		if (isZoomed) {

			Vector3 newScale = new Vector3(oldScale.x*zoomScaleFactor,oldScale.y*zoomScaleFactor, oldScale.z);
			// A fixed t each frame covers a fixed share of the remaining gap, so the speed depends
			// on frame rate.
			transform.localScale =Vector3.Slerp(transform.localScale, newScale,smoothZoomTime);

		} else if (enableDefaultScale) {
			transform.localScale = Vector3.Slerp(transform.localScale, oldScale,smoothZoomTime);
		}
	}
}
