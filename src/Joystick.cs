/*
 * Drags this object around its starting position, following either a touch that begins on its
 * collider or the left mouse button, and snaps it back on release. Update sends input to the down,
 * drag and up handlers. Down sets the plane and grab offset that drag reuses, so a drag relies on
 * a down before it. GetPosition reports how far the knob is from its start.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
	/// <summary>
	/// Resting center, taken in Start; drags are clamped around it and release returns the knob
	/// here.
	/// </summary>
	Vector3 oldPosition;
	public float radius = 3f;
	/// <summary>
	/// The touch that owns the joystick, or -1 when none; kept as a float and compared with each
	/// touch's integer fingerId.
	/// </summary>
	float fingerId = -1f;
	public GameObject cameraObject;
	Camera _camera;
	float dist; 																															//Distance between plane and the position of joystick ...Properties for Phone
	Vector3 v3Offset;
	public bool joystickEnabled = true;
	Plane plane;
	float distanceOffset;

	void Start()
	{

		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera> ();

	}

	Ray ray;
	RaycastHit hit;
	void Update()
	{
		if (joystickEnabled) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {          //Ios and Android Platform
				for (int i = 0; i < Input.touchCount; i++) {
					ray = _camera.ScreenPointToRay (Input.GetTouch (i).position);
					// A touch grabs the joystick only when it begins this frame and its physics
					// ray hits this object's own collider.
					if (Input.GetTouch (i).phase == TouchPhase.Began && Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.transform == transform) {
						//Chech if hits joystick
						fingerId = Input.GetTouch (i).fingerId;
						OnMouseDownEvent (Input.GetTouch (i).position);
					}
					if (Input.GetTouch (i).phase == TouchPhase.Moved) {
						if (Input.GetTouch (i).fingerId == fingerId) {
							OnMouseDragEvent (Input.GetTouch (i).position);
						}
					}
					if (Input.GetTouch (i).phase == TouchPhase.Ended) {
						if (Input.GetTouch (i).fingerId == fingerId) {                                  // current Touch fingerID is equal or not with the ongoing finger ID
							OnMouseUpEvent (Input.GetTouch (i).position);
							fingerId = -1f;
						}
					}

				}
			} else {                                                                    //Mouse Controls
				ray = _camera.ScreenPointToRay (Input.mousePosition);
				if (Input.GetMouseButtonDown (0)) {                                 //When there's a mouse click
					OnMouseDownEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButton (0)) {
					OnMouseDragEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButtonUp (0)) {
					OnMouseUpEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
			}
		}
	}


	public Vector3 GetPosition()
	{
		// Drag clamps the offset to radius, so the result has length at most 3: with radius 6 and
		// the knob 6 units right, this gives (3,0,0).
		return (transform.position - oldPosition) / radius * 3f; //return how far joystick from the center
	}

	void OnMouseDownEvent(Vector2 touch)
	{
		// The plane passes through the knob and faces the camera, so later screen rays meet it at
		// the knob's depth.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray inputMousePositionRay = _camera.ScreenPointToRay(touch);
		plane.Raycast(inputMousePositionRay, out dist);
		// Keeps the gap between knob and press point so the knob does not jump under the pointer.
		v3Offset = transform.position - inputMousePositionRay.GetPoint(dist);
	}

	void OnMouseDragEvent(Vector2 touch)
	{
		Ray inputMousePositionRay = _camera.ScreenPointToRay(touch); 
		plane.Raycast(inputMousePositionRay, out dist);
		Vector3 rayPoint = inputMousePositionRay.GetPoint(dist);
		Vector3 v3Target = rayPoint + v3Offset;                                                                                                       

		Vector3 offset = v3Target - oldPosition;
		// With radius 3, an offset of (4,0,0) is cut to (3,0,0).
		transform.position = oldPosition + Vector3.ClampMagnitude(offset, radius);

	}

	void OnMouseUpEvent(Vector2 touch)
	{
		transform.position = oldPosition;
	}
}
