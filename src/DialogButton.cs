/*
 * Makes a sprite with a box collider behave as a pressable button. Each active frame it raycasts
 * from the camera through the pointer, reading touches on Android and iPhone players and the mouse
 * everywhere else. On press it swaps to the pressed sprite and shrinks the object with an elastic
 * tween. On release it restores both and raises TouchDown_Click_Event if the release ray still
 * hits the pressed object. Start fits scale and position to the screen's aspect before it records
 * the rest scale the tweens return to, so that order must hold.
 */
using UnityEngine;
using System;
using DG.Tweening;//Tween Library reference
using UnityEngine.SceneManagement;
using Ninja;

[RequireComponent(typeof(BoxCollider))]
public class DialogButton : MonoBehaviour {
	/// <summary>
	/// texture1 is the rest sprite and texture2 the pressed sprite. Either is applied only when
	/// hasTexture is true.
	/// </summary>
	public Sprite texture1;
	public Sprite texture2;
	/// <summary>
	/// Set on a press over this object and cleared on release. The move branches read it to choose
	/// between the pressed scale and the rest scale.
	/// </summary>
	bool isTouchDown=false;
    public bool hasTexture=false;
    bool disabled=false;

    /// <summary>
    /// Left null when the object has no SpriteRenderer, so hasTexture needs a SpriteRenderer on the
    /// same object.
    /// </summary>
    SpriteRenderer render;
    public Camera cam;

    /// <summary>
    /// Holds this transform from a press on it until the next release, and is null otherwise. The
    /// conditions test it through Unity's object-to-bool conversion.
    /// </summary>
    Transform selected = null;

    /// <summary>
    /// px and py hold the rest scale that release tweens return to. Start captures them after
    /// makeMultiresolution has run.
    /// </summary>
    float px=0;
    float py=0;
    bool isActive = true;
    /// <summary>
    /// Subtracted from the rest scale while pressed. For example, a rest scale of 1.0 with an
    /// offset of 0.5 tweens to 0.5, which is half size.
    /// </summary>
    public float offsetX = 0.5f;
    public float offsetY = 0.5f;
    public int Tagging;
    public bool MultiresPosition = true;
    public bool MultiresScale = true;
    public bool maintainAspectRation = false;

    // Default value for desired screen res
    public int DefaultScreenHeight = 600;
    /// <summary>
    /// Together with DefaultScreenHeight this is the reference resolution that makeMultiresolution
    /// measures the current screen's aspect against.
    /// </summary>
    public int DefaultScreenWidth = 1024;
	void Start () {
        if (cam == null)
        {
            // When cam is unassigned, an active object tagged HUDCamera with a Camera must exist.
            // Otherwise the GetComponent call fails on the null result.
            cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
        }

        //make multi resolution
        if (MultiresScale && MultiresPosition)
        {
            makeMultiresolution(true, true);
        }
        else if (MultiresPosition)
        {
            makeMultiresolution(false, true);
        }
        else if (MultiresScale)
        {
            makeMultiresolution(true, false);
        }
		// Read after the multiresolution pass, so the pressed and rest scales are based on the
		// screen-adjusted size.
		px = transform.localScale.x;
		py = transform.localScale.y;

		if(this.gameObject.GetComponent<SpriteRenderer>())
		render = this.gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>() as SpriteRenderer;
		
	}

	//A set of listeners/handlers
    public event System.Action<UnityEngine.GameObject> TouchDown_Click_Event; // Event Handler for TouchDown of GameObject;-------

    /// <summary>
    /// While false, Update ignores all input, including releases. A gesture that started before
    /// deactivation therefore keeps selected set.
    /// </summary>
    public void SetActive(bool s)
    {
        this.isActive = s;
    }

    public bool GetActive()
    {
        return isActive;
    }
   
	/// <summary>
	/// A disabled button still tracks presses and still raises TouchDown_Click_Event on release;
	/// only the sprite swap and the scale tweens are skipped.
	/// </summary>
	public void SetDisable(bool s)
	{
		disabled=s;
	}

	public bool isDisabled()
	{
		return disabled;
	}

		

	/// <summary>
	/// Sets the rest sprite directly, without any scale change.
	/// </summary>
	public void Normal()
	{
		if(hasTexture)
		{
						render.sprite=texture1;
				}
	}


	
	/// <summary>
	/// Sets the pressed sprite directly, without any scale change.
	/// </summary>
	public void Selected()
	{
				if(hasTexture)
				{
						render.sprite=texture2;
			}
	}

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // This mouse ray is what the desktop branch uses. The touch branch replaces it with a
            // ray for each touch.
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            // Only these two runtime platforms read touches. The editor and all other platforms
            // use the mouse path, even with a touchscreen.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
				// Every touch is handled. A touch that ends while selected is set ends the press,
				// even when it is not the touch that began it.
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch(i);
					ray = cam.ScreenPointToRay(touch.position);

					//TouchDown
					if (touch.phase == TouchPhase.Began) {
						// The nearest hit within 100 units must be this object's own collider, so
						// any collider in front of the button blocks the press.
						if (Physics.Raycast(ray, out hit,100f) && hit.collider.transform == this.transform) {
							selected = this.transform;
							this.isTouchDown = true;
							if (!disabled) {
								if (hasTexture) {
									render.sprite = texture2;
								}
								// Tweens toward the pressed scale over 0.4 seconds with an elastic
								// ease-out.
								iTween.ScaleTo(gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
			
					//Touch Moved
					if (touch.phase == TouchPhase.Moved && selected && !disabled) {
						// Nothing happens while the finger is off the button, so the pressed scale
						// stays until release.
						if (Physics.Raycast(ray, out hit,100f) && selected == hit.collider.transform) {

							if (isTouchDown) {
								if (hasTexture) {
									render.sprite = texture2;
								}
								iTween.ScaleTo(gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							} else {
								iTween.ScaleTo(gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					} else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && selected) {
						// Restores the rest scale and sprite before the click test, so the button
						// is visually released whether or not the click fires.
						if (isTouchDown) {
							isTouchDown = false;
							if (!disabled) {
								iTween.ScaleTo(gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								if (hasTexture) {
									render.sprite = texture1;
								}
							}
						}
						// The click fires only when the release ray still hits the pressed object,
						// so dragging off the button cancels it, as does a canceled touch.
						if (touch.phase == TouchPhase.Ended && Physics.Raycast(ray, out hit,100f) && this.TouchDown_Click_Event != null && selected == hit.collider.transform) {
											TouchDown_Click_Event(this.gameObject);
						}
						// Clearing selected ends the gesture. Later moves and releases are ignored
						// until a new press hits this object.
						selected = null;
					}
				}
            }
            else
            {

                //Touch Down
                if (Input.GetMouseButtonDown(0))
                {
                    // The mouse press uses the same 100-unit nearest-hit test as the touch path.
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        if (hit.collider.transform == this.transform)
                        {
                            selected = this.transform;
                            isTouchDown = true;
                            if (!disabled)
                            {
                                if (hasTexture)
                                {

                                    render.sprite = texture2;
                                }

                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                        }
                    }
                }

                //Touch Moved
                if (Input.GetMouseButton(0) && selected && !disabled)
                {


                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        if (selected == hit.collider.transform)
                        {


                            if (isTouchDown)
                            {

                                if (hasTexture)
                                {
                                    render.sprite = texture2;
                                }

                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));

                            }
                            else
                            {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));

                            }
                        }
                    }


                }



                else if (Input.GetMouseButtonUp(0) && selected)
                {


                    // GetMouseButton is false on the frame the button comes up, so the release
                    // reaches this branch even when the button is enabled.
                    if (isTouchDown)
                    {

                        isTouchDown = false;
                        if (!disabled)
                        {

                            iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            if (hasTexture)
                            {
                                render.sprite = texture1;
                            }
                        }
                    }



                    // Unlike the touch path, there is no canceled phase here. Any release over the
                    // pressed object raises the event.
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        if (this.TouchDown_Click_Event != null && selected == hit.collider.transform)
                        {
                            TouchDown_Click_Event(this.gameObject);
                        }
                    }

                    // Cleared even when the click did not fire, so a drag-off release fully
                    // abandons the press.
                    selected = null;
                }
            }

        }
    }
    /// <summary>
    /// Builds a GUI-space rectangle centred on the object's screen position. The y value is flipped
    /// because GUI coordinates grow downward, and the size comes from the sprite converted through
    /// Ninja.Utils. It needs render and its sprite to be set.
    /// </summary>
    Rect createRect()
    {
        Rect rect = new Rect(cam.WorldToScreenPoint(transform.position).x - Ninja.Utils.getX(render.sprite.rect.width) / 2f,
        Screen.height - cam.WorldToScreenPoint(transform.position).y - Ninja.Utils.getY(render.sprite.rect.height) / 2f,
        Ninja.Utils.getX(render.sprite.textureRect.width),
        Ninja.Utils.getY(render.sprite.textureRect.height));

        return rect;
    }

   

    /// <summary>
    /// The parameters shadow the fields of the same names. The factor is the screen aspect over the
    /// reference aspect: on 1920x1080, an x scale of 1.0 becomes 1.0 * 600 / 1024 * 1920 / 1080 ≈
    /// 1.042. It reads the current transform, so each extra call compounds the change.
    /// </summary>
    public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
    {
        var screenWidth = Screen.width;
        var screenHeight = Screen.height;
        var localScaleX = transform.localScale.x;
        var localScaleY = transform.localScale.y;
      
         
        var scaleX = (localScaleX * DefaultScreenHeight) / DefaultScreenWidth * screenWidth / screenHeight;
        var scaleY = (localScaleY * DefaultScreenWidth) / DefaultScreenHeight * screenWidth / screenHeight;

        var scaleYP = ((localScaleY * DefaultScreenHeight) / DefaultScreenWidth * screenWidth / screenHeight);
        
        var scaleBooleanX = (localScaleY * DefaultScreenWidth) / DefaultScreenHeight * screenHeight / screenWidth;
        var scaleBooleanY = (localScaleY * DefaultScreenHeight) / DefaultScreenWidth * screenHeight / screenWidth;

        if (MultiresScale)
        {
            // Without maintainAspectRation only the x scale changes. With it, y gets the same
            // factor, so the proportions are kept.
            if (!maintainAspectRation)
            {
                transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(scaleX, scaleYP, transform.localScale.z);
            }
        }
        if (MultiresPosition)
        {
            // Only the local x position is scaled, using the same aspect factor. The y and z
            // positions are unchanged.
            var posX = ((transform.localPosition.x * DefaultScreenHeight) / DefaultScreenWidth) * screenWidth / screenHeight;
            transform.localPosition = new Vector3(posX, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
