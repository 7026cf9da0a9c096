/*
 * Turns this object into an on-screen stick that a touch or the left mouse button drags around its
 * rest position within radius, and that springs back on release. Update raycasts from the camera
 * to see whether a press lands on this object's collider, claims the stick for that finger, then
 * routes its moves and release to the drag and up handlers. GetPosition gives other code the
 * displacement scaled by radius.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
	
	private Vector3 oldPosition;
	public float radius = 3;
	/// <summary>
	/// Id of the touch holding the stick, 0 for the mouse, -1 when free.
	/// </summary>
	float fingerId = -1; 
	public GameObject cameraObject;

	void Start () 
	{
		Debug.Log("My Value before is GameOver " + Constants.isGameOver);
		// The rest point that drags are clamped around and that a release returns to.
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();
	}

	Camera _camera;

	void Update () {
		// for mobile
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				ray = _camera.ScreenPointToRay(Input.GetTouch(i).position); 
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider != null && hit.collider.transform == transform)
						{
							fingerId = Input.GetTouch(i).fingerId;
							OnMouseDownEvent(Input.GetTouch(i).position);
						}
					}
				}
				if (Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					if (Input.GetTouch(i).fingerId == fingerId)
					{
						OnMouseDragEvent(Input.GetTouch(i).position);
					}
				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					if (Input.GetTouch(i).fingerId == fingerId)
					{
						fingerId = -1;
						OnMouseUpEvent(Input.GetTouch(i).position);
					}
				}
			}
		} 
		else 
		{
			ray = _camera.ScreenPointToRay(Input.mousePosition); 
			// The mouse holds the stick as finger 0.
			if (Input.GetMouseButtonDown(0)) 
			{
				if (Physics.Raycast(ray, out hit) && hit.collider.transform == transform)
				{
					fingerId = 0;
					OnMouseDownEvent(Input.mousePosition);
				}
			}
			if (Input.GetMouseButton(0)) 
			{
				if (fingerId == 0)
					OnMouseDragEvent(Input.mousePosition);
			}
			if (Input.GetMouseButtonUp(0)) 
			{
				if (fingerId == 0)
				{
					fingerId = -1;
					OnMouseUpEvent(Input.mousePosition);
				}
			}      
		}
	}

	public Vector3 GetPosition()
	{
		// Drags clamp the offset to radius, so this has length up to 1; radius 3 with the stick
		// 1.5 to the right gives (0.5, 0, 0).
		return ( transform.position - oldPosition ) / radius ;
	}

	float dist;
	Vector3 v3Offset;
	Plane plane;
	float distanceOffset;
	Ray ray;
	RaycastHit hit;
	
	void OnMouseDownEvent ( Vector2 touch )
	{
		// The plane faces the camera through the stick; drag events reuse it and v3Offset, so they
		// rely on a prior down event.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		Ray guiRay = _camera.ScreenPointToRay(touch);
		
		float distance;
		plane.Raycast(guiRay, out distance);
		// Keeps the grab point's offset so the stick does not jump to the finger.
		v3Offset = transform.position - guiRay.GetPoint(distance);
	}
	
	void OnMouseDragEvent ( Vector2 touch )
	{	
		Ray guiRay = _camera.ScreenPointToRay(touch);
		float distance;
		plane.Raycast(guiRay, out distance);
		Vector3 v3Pos2 = guiRay.GetPoint(distance);
		
		Vector3 v3NewPos3		= v3Pos2 + v3Offset;
		Vector3 direction 		= v3NewPos3 - oldPosition;
		// With radius 3, a drag 5 units right of rest places the stick 3 units right.
		transform.position 		= oldPosition + Vector3.ClampMagnitude(direction, radius);		
	}
	
	void OnMouseUpEvent ( Vector2 touch )
	{
		transform.position 	= oldPosition;
	}
}
