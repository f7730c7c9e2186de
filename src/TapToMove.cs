/*
 * Moves a CharacterController from touch input. A finger that starts inside the lower-left
 * joystick rectangle walks the player relative to its facing. A second finger either drags to turn
 * the body and tilt the camera, or, if it barely moves, taps a destination that the player then
 * walks toward. Update reads the mouse in the editor or touches on a device and routes them to
 * OnTouchBegan, OnTouchMoved and OnTouchEnded, which track finger ids and points; it then applies
 * movement and rotation. Start must run first because it caches the transforms and the controller,
 * and tap targets and rotation work only in the outer maze view.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class TapToMove : MonoBehaviour {
	public bool kJoystikEnabled = true;
	public float kJoystickSpeed = 0.5f;
	public bool kInverse = false;
	
	public float kMovementSpeed = 10;
	public int kRayCastDistance = 25;
	public int kRotationSpeedHoriz = 5;
	public int kRotationSpeedVerti = 1;

	public GameObject kPlane;
	
	public Camera kFirstCamera;
	public Camera kFlighCamera;
	public GameObject kFirstPerson;
	public GameObject kDestArrow;
	
	private Transform ownTransform;
	private Transform cameraTransform;
	private CharacterController characterController;
	
	
	/// <summary>
	/// -1 means no finger is tracked; one id is kept per role, so a third simultaneous finger is
	/// ignored.
	/// </summary>
	private int leftFingerId = -1;
	private int rightFingerId = -1;
	
	private Vector2 leftFingerStartPoint;
	private Vector2 leftFingerCurrentPoint;
	
	private Vector2 rightFingerStartPoint;
	private Vector2 rightFingerCurrentPoint;
	/// <summary>
	/// Point already consumed by Rotate, so each frame turns only by the drag made since the
	/// previous frame.
	/// </summary>
	private Vector2 rightFingerLastPoint;
	
	
	/// <summary>
	/// Becomes true once the right finger moves more than 2 pixels; it decides whether releasing
	/// that finger counts as a tap.
	/// </summary>
	private bool isRotating = false;
	private bool isMovingToTarget = false;
	private Vector3 targetPoint;
	
	/// <summary>
	/// Set in Start to a rectangle offset 2% from the screen corner and covering 20% of width and
	/// height; touch positions start at the bottom-left, so this is the lower-left corner.
	/// </summary>
	private Rect joystickRect;
	          
	
	public virtual void MoveFromJoystick() {
		// Joystick input cancels any tap destination.
		isMovingToTarget = false;
		Vector2 dir = leftFingerCurrentPoint - leftFingerStartPoint;
		// Clamps the drag to 10 pixels: a drag of (30,40), magnitude 50, becomes (6,8), so the
		// default top speed is 10*0.5 = 5 units per second. Screen x maps to local x and screen y
		// to local forward.
		if(dir.magnitude>10) dir = dir.normalized*10;
		characterController.SimpleMove(kJoystickSpeed*ownTransform.TransformDirection(new Vector3(dir.x,0,dir.y)));
	}
	
	public virtual void MoveToTarget() {	
		Vector3 dir = targetPoint - ownTransform.position;
		characterController.SimpleMove(dir.normalized*kMovementSpeed);
		// Distance is measured again after moving, so arrival is detected in the same frame.
		dir = targetPoint - ownTransform.position;
		// Height is ignored; the player stops once the squared horizontal distance falls under
		// 1.1, about 1.05 units, and the arrow is hidden.
		if ((new Vector3(dir.x, 0f, dir.z)).sqrMagnitude < 1.1f){
			isMovingToTarget = false;
			kDestArrow.SetActiveRecursively(false);
		}
	}
	
	public virtual void SetTarget(Vector2 screenPos) {
		Ray ray = kFirstCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y));
		RaycastHit hit = new RaycastHit();
		RaycastHit hit2 = new RaycastHit();
		int DnDMask = 1 << 8; //256 : Plane collider mask
		int MazeMask = 1 << 13; //8192 : Maze mask
		float ColliderSize = 1.0f;

		if (GlobalVars.ActiveView != (int)ViewMaze.OuterView) return;
			
		// Taps inside a 150x200 pixel rectangle at the top-left of the screen never set a target.
		if(new Rect(0, Screen.height-200, 150, 200).Contains(screenPos)) return;
		
		// A maze hit sets the target at depth hit.distance-1, so the player stops short of the
		// wall; a maze hit closer than 1 unit sets nothing.
		if( Physics.Raycast(ray, out hit, kRayCastDistance, MazeMask) ) {
				if( hit.distance > ColliderSize) {
					targetPoint =  kFirstCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, hit.distance-ColliderSize));
					if( targetPoint != Vector3.zero && GlobalVars.ActiveView == (int)ViewMaze.OuterView)
					{
						kDestArrow.transform.position = new Vector3(targetPoint.x, 0, targetPoint.z);
						kDestArrow.SetActiveRecursively(true);
						isMovingToTarget = true;
					}			
				}			
			} else if( Physics.Raycast(ray, out hit2, Mathf.Infinity, DnDMask) ) {
				targetPoint =  hit2.point;
				kDestArrow.transform.position = new Vector3(targetPoint.x, 0, targetPoint.z);
				kDestArrow.SetActiveRecursively(true);
				isMovingToTarget = true;
				
			} else {
				// With no hit at all, the target is placed at kRayCastDistance depth along the
				// tap.
				targetPoint =  kFirstCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, kRayCastDistance));
				if( targetPoint != Vector3.zero && GlobalVars.ActiveView == (int)ViewMaze.OuterView)
				{
					kDestArrow.transform.position = new Vector3(targetPoint.x, 0, targetPoint.z);
					kDestArrow.SetActiveRecursively(true);
					isMovingToTarget = true;
				}	
			}		
	}
	
	
	
	/// <summary>
	/// Projects the bounds corners at z=0 through the main camera and flips y, so the rect's origin
	/// is at the top-left of the screen.
	/// </summary>
	public virtual Rect BoundsToScreenRect(Bounds bounds) {
		var p1 = Camera.main.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, 0));
		var p2 = Camera.main.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, 0));
		return new Rect(p1.x, Screen.height-p1.y, p2.x-p1.x, p1.y-p2.y);
	}
	
	public virtual void OnTouchBegan(int fingerId, Vector2 pos) {
		// A touch becomes the joystick only if the joystick is free, enabled and touched inside
		// its rectangle; otherwise it takes the free look/tap slot and resets all of that slot's
		// points.
		if(leftFingerId==-1 &&  kJoystikEnabled && joystickRect.Contains(pos)){
			leftFingerId = fingerId;
			leftFingerStartPoint = leftFingerCurrentPoint = pos;
		}else if(rightFingerId==-1) {
			rightFingerStartPoint = rightFingerCurrentPoint = rightFingerLastPoint = pos;
			rightFingerId = fingerId;
			isRotating = false;
		}
	}
		
	public virtual void OnTouchEnded(int fingerId) {
		if(fingerId==leftFingerId) leftFingerId = -1;
		else if(fingerId==rightFingerId){
			rightFingerId = -1;
			// Releasing without dragging counts as a tap at the point where the finger went down.
			if(!isRotating) SetTarget(rightFingerStartPoint);
		}
	}
		
	public virtual void OnTouchMoved(int fingerId, Vector2 pos) {
		if(fingerId==leftFingerId) leftFingerCurrentPoint = pos;
		else if(fingerId==rightFingerId){
			rightFingerCurrentPoint = pos;
			if((pos - rightFingerStartPoint).magnitude>2f) isRotating = true;
		}
	}
	
	
	
	public virtual void Start() {
		joystickRect = new Rect(Screen.width*0.02f, Screen.height*0.02f, Screen.width*0.2f, Screen.height*0.2f);
		
		ownTransform = transform;
		cameraTransform = kFirstCamera.transform;
		
		characterController = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void Update() {
		
		// In the editor the mouse acts as finger 0, and its position is reported every frame while
		// a finger is tracked.
		if(Application.isEditor) {
			if(Input.GetMouseButtonDown(0)) OnTouchBegan(0, Input.mousePosition);
			else if(Input.GetMouseButtonUp(0)) OnTouchEnded(0);
			else if(leftFingerId!=-1 || rightFingerId!=-1) OnTouchMoved(0, Input.mousePosition);
		}else{
			int count = Input.touchCount;
			for (int i = 0;i < count; i++) {
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began) {
					OnTouchBegan(touch.fingerId, touch.position);
				} else if(touch.phase == TouchPhase.Moved) {
					OnTouchMoved(touch.fingerId, touch.position);
				} else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					OnTouchEnded(touch.fingerId);
				}
			}
		}

		// Joystick movement takes priority; the tap destination resumes only when no joystick
		// finger is down.
		if(leftFingerId!=-1) MoveFromJoystick();
		else if(isMovingToTarget) MoveToTarget();
		
		if(rightFingerId!=-1 && isRotating) Rotate();
		
	}
	
	public virtual void Rotate() {
		Vector3 prevDir;
		Vector3 newDir;

		if( GlobalVars.ActiveView == (int)ViewMaze.OuterView) {
			// Rays through the previous and current finger points give the drag as a change of
			// direction.
			prevDir = kFirstCamera.ScreenPointToRay(rightFingerLastPoint).direction;
			newDir = kFirstCamera.ScreenPointToRay(rightFingerCurrentPoint).direction;
		} else {
			return;
		} 

				
		Quaternion rotation = new Quaternion();
		rotation.SetFromToRotation(prevDir, newDir);
		// Yaw is scaled by an integer, so a wrapped angle still works: -0.4 degrees is read as
		// 359.6, and 359.6*5 = 1798, which equals -2 modulo 360.
		ownTransform.rotation = ownTransform.rotation*Quaternion.Euler(
			0,
			(!kInverse) ? -rotation.eulerAngles.y*kRotationSpeedHoriz : rotation.eulerAngles.y*kRotationSpeedHoriz,
			0
			);


		// Directions are taken in camera-local space, so the pitch change is measured relative to
		// the camera's current tilt.
		rotation.SetFromToRotation(cameraTransform.InverseTransformDirection(prevDir), cameraTransform.InverseTransformDirection(newDir));
		cameraTransform.localRotation = Quaternion.Euler(
			(!kInverse) ? -rotation.eulerAngles.x*kRotationSpeedVerti : rotation.eulerAngles.x*kRotationSpeedVerti,
			0,
			0
			)*cameraTransform.localRotation;
		
		// Euler x lies in 0..360, so 60..90 is looking down beyond 60 and is clamped to 60;
		// 270..300 is looking up beyond 60 and is clamped to 300, keeping the pitch within 60
		// degrees either way.
		if(cameraTransform.localRotation.eulerAngles.x>=60 && cameraTransform.localRotation.eulerAngles.x<=90) {
			Quaternion localRotation = cameraTransform.localRotation;
			Vector3 rotation2 = localRotation.eulerAngles;
			rotation2.x = 60;
			localRotation.eulerAngles = rotation2;
			cameraTransform.localRotation = localRotation;
		}
		if(cameraTransform.localRotation.eulerAngles.x<=300 && cameraTransform.localRotation.eulerAngles.x>=270) {
			Quaternion localRotation = cameraTransform.localRotation;
			Vector3 rotation2 = localRotation.eulerAngles;
			rotation2.x = 300;
			localRotation.eulerAngles = rotation2;
			cameraTransform.localRotation = localRotation;
		}
				
		// Storing the current point makes the next frame rotate only by new movement.
		rightFingerLastPoint = rightFingerCurrentPoint;
	}
}
