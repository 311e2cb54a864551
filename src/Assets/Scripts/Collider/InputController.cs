/*
 * Tracks the first touch through Update, called once per frame. A beginning touch sets TouchBegan
 * and the start position, a moving touch updates the current position, and an ending touch clears
 * TouchIsInProgress. TouchIsInProgress is a held state, while TouchBegan and TouchMoved are reset
 * only on frames that have a touch. Other helpers poll keys, raycast a touch against a 3D collider
 * and convert touch positions to viewport or world space. Each gameplay script keeps its own
 * instance.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

//keyboard or touchscreen events handler

public class InputController {
	public bool TouchIsInProgress{get;set;}
	public bool TouchBegan{get;set;}
	public bool TouchMoved{get;set;}
	public bool TouchEnded{get;set;}
	public Vector2 TouchStartPos{get;set;}
	public Vector2 TouchCurrentPos{get;set;}
	private bool _prevMouseDown;
	private bool _currMouseDown;
	public SwipeDirection SwipeDirectionX;
	public SwipeDirection SwipeDirectionY;
	private Ray _ray;
	private RaycastHit _hit = new RaycastHit();
	private Vector3 _touchPosition = new Vector3();
	Vector2 _screenTouchPos=new Vector2();

	public InputController(){
	}

	public void Init()
	{
		SwipeDirectionX=SwipeDirection.Idle;
		SwipeDirectionY=SwipeDirection.Idle;

		TouchBegan=false;
		TouchMoved=false;
		TouchEnded=false;
		TouchIsInProgress=false;
	}
	
	public void Update(){
		CheckScreenTouchClickBeganEndedMoved();
		
	}
	

	public bool IsCycleDownPressed()
	{
		if(Input.GetKeyDown(KeyCode.A)){
			return true;
		}
		return false;
	}

	public bool IsCycleUpPressed()
	{
		if(Input.GetKeyDown(KeyCode.D)){
			return true;
		}
		return false;
	}
	
	public bool IsMoveLeftPressed()
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			// Key presses in these helpers set TouchIsInProgress, which Update clears only when a
			// touch ends.
			TouchIsInProgress=true;
			return true;
		}
		return false;
	}

	public bool IsMoveRightPressed()
	{
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			TouchIsInProgress=true;
			return true;
		}
		return false;
	}

	public bool IsMoveUpPressed()
	{
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			TouchIsInProgress=true;
			return true;
		}
		return false;
	}

	public bool IsMoveDownPressed()
	{
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			TouchIsInProgress=true;
			return true;
		}
		return false;
	}


	public bool IsShapeTouched(Collider collider)
	{
		bool returnValue=false;
		// Uses the last touch that began; if none began this frame, the previous position is
		// reused.
		foreach(Touch touch in Input.touches) {
			if (touch.phase ==TouchPhase.Began) {
				_touchPosition = touch.position;
			}
		}
		//looking for collider


		_ray = Camera.main.ScreenPointToRay(_touchPosition);
		if(Physics.Raycast(_ray,out _hit,100)){
			if(_hit.collider==collider){
				returnValue=true;
			}
		}
		return returnValue;
	}

	public float GetViewportTouchPosX(){
		// Throws when no touch is active.
		Vector2 touchPos = Input.touches[0].position;
		Vector3 viewPos=Camera.main.ScreenToViewportPoint(touchPos);
		return viewPos.x;
	}
	
	public Vector3 GetWorldTouchPos(){
		Vector3 v3=new Vector3(TouchCurrentPos.x,TouchCurrentPos.y,13.74f);
		return Camera.main.ScreenToWorldPoint(v3);
 	}

	public bool IsScreenTouchedClicked(out Vector2 touchPosition)
	{
		bool returnValue=false;
		touchPosition=_screenTouchPos;
		foreach(Touch touch in Input.touches) {
			if (touch.phase ==TouchPhase.Began||touch.phase==TouchPhase.Moved) {
				returnValue=true;
				TouchIsInProgress=true;
				touchPosition= touch.position;
			}
		}

		return returnValue;
	}
	
	private void CheckScreenTouchClickBeganEndedMoved()
	{
		TouchEnded=false;
		if(Input.touchCount>0){
			Touch touch = Input.GetTouch(0);
			// With no touches these keep their last values, while TouchEnded above is cleared
			// every frame.
			TouchBegan=false;
			TouchMoved=false;
			switch(touch.phase){
			case TouchPhase.Began:
				// A touch beginning in the top quarter does not set TouchIsInProgress; on a
				// 1920-pixel-high screen, y 1000 counts but y 1500 does not.
				if(touch.position.y<Screen.height*0.75f){
					TouchIsInProgress=true;
				}
				
				TouchBegan=true;
				TouchStartPos=touch.position;
				TouchCurrentPos=touch.position;
				break;
			case TouchPhase.Moved:
				
				TouchMoved=true;
				TouchCurrentPos=touch.position;
				break;
			case TouchPhase.Ended:
				TouchIsInProgress=false;
				break;
			}
		}


	}
}
