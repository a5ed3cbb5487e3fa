/*
 * Drags a target transform along one screen axis by touch, then lets it glide and settle within
 * bounds. isVerticle picks the axis: x when false, y when true, with FixedY or FixedX filling the
 * other screen coordinate. A touch that ends without being marked as moving casts a ray from the
 * camera. If the ray hits a collider tagged "SliderObject", it raises OnScrollerItemSelectedEvent.
 * GenerateRaycast instead casts from raycastPointerObject and moves the zoom flag to the
 * ScrollerItem it hits.
 */
using UnityEngine;
using System;

public class Scroller : MonoBehaviour {
	public Transform target;
	public Transform raycastPointerObject;
	RaycastHit hit;
	public Camera cam;
	/// <summary>
	/// Seconds over which the glide eases from speed down to 0. The time is counted from when the
	/// touch began, not from release.
	/// </summary>
	[Range(0.5f, 1.0f)]
	public float duration = 1.0f;
	float startTime;
	int direction = 0;
	bool move;
	float speed = 0f;
	Vector2 deltaTouch;
	Vector3 offset;
	public float minX = 0f;
	public float maxX = 4f;
	public float minY = 0f;
	public float maxY = 4f;
	float increamentDistance = 2.0f;
	ScrollerItem selectedScrollItem;

	//Listen to this event to get the callback from Scroller System
	public event Action<ScrollerItem> OnScrollerItemSelectedEvent;
	public bool isVerticle = false;
	public float FixedY;
	public float FixedX;
	bool isMoving;
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		ScrollerUpdate ();
	}
	public void ScrollerUpdate()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.Quit ();
		}
		// Forces the time scale to 1 on every call, overriding any lower value set elsewhere.
		Time.timeScale = 1;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			Ray ray = cam.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0));
			if (touch.phase == TouchPhase.Began) {
				startTime = Time.time;
				move = false;
				deltaTouch = touch.position;
				if (isVerticle == false) {
					// Stores the world-space gap between the target and the touch point at touch
					// start. Dragging keeps that gap, so the target does not snap to the finger.
					offset = target.position - cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, FixedY, target.position.z));
				} else {
					offset = target.position - cam.ScreenToWorldPoint (new Vector3 (FixedX, Input.mousePosition.y, target.position.z));
				}

				speed = 0f;
			}

			if (touch.phase == TouchPhase.Moved) {
				if (isVerticle == false) {
					target.position = offset + cam.ScreenToWorldPoint (new Vector3 (touch.position.x, FixedY, target.position.z));
				} else {
					target.position = offset + cam.ScreenToWorldPoint (new Vector3 (FixedX, touch.position.y, target.position.z));
				}
				// Glide speed is finger speed in pixels per second times 0.0001, capped at 0.32.
				// Moving 20 pixels in 0.02 s is 1000 px/s, which gives 0.1.
				speed = (Mathf.Clamp ((touch.deltaPosition.magnitude / touch.deltaTime) * 0.0001f, 0, 0.32f));
				deltaTouch = touch.position - deltaTouch;
				if (isVerticle == false) {
					if (deltaTouch.x < 0) {
						direction = -1;
					} else if (deltaTouch.x > 0) {
						direction = 1;
					} else {
						direction = 0;
					}
				} else {
					if (deltaTouch.y < 0) {
						direction = -1;
					} else if (deltaTouch.y > 0) {
						direction = 1;
					} else {
						direction = 0;
					}
				}
				// During a drag the target may run up to 1 unit past the bounds. The glide below
				// clamps to the exact bounds, which pulls it back.
				if (isVerticle == false) {
					target.position = new Vector3 (Mathf.Clamp (target.position.x, minX - 1f, maxX + 1f), target.position.y, target.position.z);
				} else {
					target.position = new Vector3 (target.position.x, Mathf.Clamp (target.position.y, minY - 1f, maxY + 1f), target.position.z);
				}
				// A step must cover 2 or more whole pixels on the active axis to mark the touch as
				// moving. The mark lasts until the touch ends.
				if (!isMoving) {
					if (((int)Mathf.Abs (deltaTouch.x) > 1) && (isVerticle == false)) {
						isMoving = true;
					} else if (((int)Mathf.Abs (deltaTouch.y) > 1) && (isVerticle == true)) {
						isMoving = true;
					}
				}

				deltaTouch = touch.position;
				// Once the touch is moving, move stays false, so the glide below also runs while
				// the finger drags.
				if (isMoving) {
					move = false;
				} else {
					move = true;
				}
			}

			if (touch.phase == TouchPhase.Ended) {
				//Generate Raycast
				if (Physics.Raycast (ray, out hit) && !isMoving) {	
					if (hit.collider) {
						Debug.Log (hit.collider.name);
						}

					//Do Raycasting Script calls
					if (hit.collider.tag == "SliderObject") {
						Debug.Log ("Touched :" + hit.collider.transform.name);
						ScrollerItem item = hit.collider.GetComponent<ScrollerItem> ();
						

						//Call The Direction Pointer Event

						if (OnScrollerItemSelectedEvent != null && item) {
							OnScrollerItemSelectedEvent (item);
						}
						selectedScrollItem = item;


					}


				}
				move = false;
				isMoving = false;
			}
		}
		if (!move) {
			// Once t reaches 1, SmoothStep gives a step of 0, but the Lerp still draws the target
			// toward the clamped position.
			float t = (Time.time - startTime) / duration;
			if (isVerticle == false) {
				// The Lerp factor Time.deltaTime × 10 closes a fifth of the gap per 0.02 s frame,
				// however long the game has run.
				target.position = new Vector3 (Mathf.Lerp (target.position.x, Mathf.Clamp (target.position.x + direction * (Mathf.SmoothStep (speed, 0, t)), minX, maxX), Time.deltaTime * 10f), target.position.y, target.position.z);
			} else {
				target.position = new Vector3 (target.position.x, Mathf.Lerp (target.position.y, Mathf.Clamp (target.position.y + direction * (Mathf.SmoothStep (speed, 0, t)), minY, maxY), Time.deltaTime * 10f), target.position.z);
			}
		}
	}

	public void GenerateRaycast()
	{
		if (Physics.Raycast (raycastPointerObject.position, raycastPointerObject.forward, out hit)) {	
		

			//Do Raycasting Script calls
			if (hit.collider.tag == "SliderObject") {

				// Only one item is zoomed at a time: the previous selection is unzoomed before the
				// hit item is flagged.
				if (selectedScrollItem) {
					selectedScrollItem.isZoomed = false;
				}
				ScrollerItem item = hit.collider.GetComponent<ScrollerItem> ();
				selectedScrollItem = item;
				selectedScrollItem.isZoomed = true;
			}
		}
	}
}
