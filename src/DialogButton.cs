/*
 * A sprite button that responds to raycasts from a HUD camera. Start can adjust its scale and
 * position to the screen aspect, and only then records the resulting scale as the rest size px/py.
 * Each active frame, Update raycasts touches on Android and the left mouse button elsewhere. A
 * press on this collider selects it, swaps to texture2 and tweens the scale down by the offsets. A
 * release restores scale and texture1, and raises TouchDown_Click_Event only if the release ray
 * still hits the selected collider. A disabled button skips the visual feedback but still tracks
 * selection and can raise the event.
 */
using UnityEngine;



public class DialogButton : MonoBehaviour
{
	/// <summary>
	/// texture1 is the resting sprite and texture2 the pressed one, both applied only when
	/// hasTexture is set.
	/// </summary>
	public Sprite texture1;
	public Sprite texture2;
	/// <summary>
	/// True from a press on this collider until the next release.
	/// </summary>
	bool isTouchDown;
	public bool hasTexture = false;
	bool disabled = false;
	SpriteRenderer render;
	public Camera cam;
	/// <summary>
	/// Set to this transform on press and cleared on every release, so a release without a fresh
	/// press never clicks.
	/// </summary>
	Transform selected;
	/// <summary>
	/// Rest scale, captured in Start after any multiresolution change.
	/// </summary>
	float px = 0;
	float py = 0;

	/// <summary>
	/// When false, Update ignores input entirely, whereas disabled only suppresses the visuals.
	/// </summary>
	private bool isActive = true;

	/// <summary>
	/// Receives this button's GameObject.
	/// </summary>
	public event System.Action<GameObject> TouchDown_Click_Event;
	public int Tagging=0;
	public bool maintainAspectRation;
	/// <summary>
	/// Subtracted from the rest scale while pressed, so a rest scale of 1 shrinks to 0.5.
	/// </summary>
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;

	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	/// <summary>
	/// The reference resolution of 960x640 that makeMultiresolution compares the real screen
	/// against.
	/// </summary>
	public int DefaultScreenHeight = 640;
	public int DefaultScreenWidth = 960;

	void Start ()
	{
		// Falls back to the object tagged HUDCamera.
		if (cam == null)
			cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();

		if (MultiresScale && MultiresPosition) {
			makeMultiresolution (true, true);		
		} else if (MultiresPosition) {
			makeMultiresolution (false, true);
		} else if (MultiresScale) {
			makeMultiresolution (true, false);
		}

		// Read after makeMultiresolution so the pressed and released tweens return to the adjusted
		// size, not the authored one.
		px = transform.localScale.x;
		py = transform.localScale.y;

		render = gameObject.GetComponent<SpriteRenderer> ();
	}

	public void SetActive (bool s)
	{
		isActive = s;
	}

	public bool GetActive ()
	{
		return isActive;
	}

	public void SetDisable (bool s)
	{
		disabled = s;
	}

	public bool isDisabled ()
	{
		return disabled;
	}

	public void Normal ()
	{
		if (hasTexture) {
			render.sprite = texture1;
		}
	}

	public void Selected ()
	{
		if (hasTexture) {
			render.sprite = texture2;
		}
	}

	void Update ()
	{
		if (isActive) {
			// This mouse ray serves the desktop branch; the Android branch replaces it with one
			// per touch.
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			Vector2 pos = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			// Handle native touch events
			if (Application.platform == RuntimePlatform.Android) {
				// Every touch is handled in turn, so any touch that begins on the collider selects
				// the button.
				for (int i = 0; i < Input.touchCount; i++) {
					UnityEngine.Touch touch = Input.GetTouch (i);
					ray = cam.ScreenPointToRay (touch.position);
					if (touch.phase == TouchPhase.Began) {
						// Raycast 
						if (Physics.Raycast (ray, out hit, 100.0f) && hit.collider.transform == transform) {
							selected = transform;
							isTouchDown = true;
							if (!disabled) {
								if (hasTexture) {
									render.sprite = texture2;
								}
								iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
    
					// Dragging off the collider leaves the button pressed until release, because
					// nothing here restores it.
					if (touch.phase == TouchPhase.Moved) {
						if (selected) {
							if (!disabled) {
								// Raycast
								if (Physics.Raycast (ray, out hit, 100.0f) && selected == hit.collider.transform) {
									if (isTouchDown) {
										if (hasTexture) {
											render.sprite = texture2;
										}
										iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
									} else {
										iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
									}
								}
							}
						}
					} else if (touch.phase == TouchPhase.Ended) {
						if (selected) {
							if (isTouchDown) {
								isTouchDown = false;
								if (!disabled) {
									iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
									if (hasTexture) {
										render.sprite = texture1;
									}
								}
							}
						}
     
						// The click fires only when the release ray hits the collider selected at
						// press, so releasing elsewhere cancels it.
						if (Physics.Raycast (ray, out hit, 100.0f) && TouchDown_Click_Event != null && selected == hit.collider.transform)
							TouchDown_Click_Event (transform.gameObject);
						selected = null;
					}
				}
			} 
			else {
				// True only in the press frame; GetMouseButton below is also true that frame, so
				// the pressed tween starts twice.
				if (Input.GetMouseButtonDown (0)) {
					// Raycast
					if (Physics.Raycast (ray, out hit, 100.0f) && hit.collider.transform == transform) {
						selected = transform;
						isTouchDown = true;
						if (!disabled) {
							if (hasTexture) {
								render.sprite = texture2;
							}
							iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
				}
   
				if (Input.GetMouseButton (0)) {
					if (selected) {
						if (!disabled) {
							// Raycast
							if (Physics.Raycast (ray, out hit, 100.0f) && selected == hit.collider.transform) {
								if (isTouchDown) {
									if (hasTexture) {
										render.sprite = texture2;
									}
									iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								} else {
									iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
					}
				} else if (Input.GetMouseButtonUp (0)) {
					if (selected) {
						if (isTouchDown) {
							isTouchDown = false;
							if (!disabled) {
								iTween.ScaleTo (transform.gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								if (hasTexture) {
									render.sprite = texture1;
								}
							}
						}
					}
     
					if (Physics.Raycast (ray, out hit, 100.0f) && TouchDown_Click_Event != null && selected == hit.collider.transform)
						TouchDown_Click_Event (transform.gameObject);
					selected = null;
				}
			}
		}
	}

	/// <summary>
	/// Builds a screen rectangle centred on the sprite with a top-left origin, flipping Y by
	/// Screen.height; it needs render, so Start must have run.
	/// </summary>
	Rect createRect ()
	{
		return new Rect (cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2,
		                 Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2,
		                 Utils.getX (render.sprite.textureRect.width),
		                 Utils.getY (render.sprite.textureRect.height)
		                );
	}

	/// <summary>
	/// Multiplies the x scale and x position by the ratio of the real aspect to the reference
	/// aspect. On a 1920x1080 screen the factor is 640/960 × 1920/1080 ≈ 1.185, so px 1 becomes
	/// about 1.185. It reads the current values, so each call compounds.
	/// </summary>
	public void makeMultiresolution (bool MultiresScale, bool MultiresPosition)
	{
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;

		float px = transform.localScale.x;
		float py = transform.localScale.y;

		float scaleX2 = px * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight;
		float scaleY2 = py * DefaultScreenWidth / DefaultScreenHeight * screenWidth / screenHeight;
		float scaleXY = py * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight;

		//for Making center Position if we need that
		float scaleX3 = py * DefaultScreenWidth / DefaultScreenHeight * screenHeight / screenWidth;
		float scaleY3 = py * DefaultScreenHeight / DefaultScreenWidth * screenHeight / screenWidth;
  
		if (MultiresScale) {
			if (!maintainAspectRation) {
				// Without maintainAspectRation only x is stretched and y keeps its value.
				transform.localScale = new Vector3 (scaleX2, transform.localScale.y, transform.localScale.z);
			} else {
				transform.localScale = new Vector3 (scaleX2, scaleXY, transform.localScale.z);
			}
		}

		if (MultiresPosition) {
			// The same factor moves buttons outward, so localPosition.x 4 becomes about 4.74 on
			// 1920x1080.
			float positionX = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight;
			transform.localPosition = new Vector3 (positionX, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
