/*
 * Applies player forces to the drone's Rigidbody2D in FixedUpdate: upward thrust while a touch is
 * held, and a horizontal force from the axis, scaled by thrustXMultiplier and clamped to
 * ±maxThrust. StartPlayerHit sets IsRecovering and resumes two IntervalTimers. The flash timer
 * toggles the renderers of the body and both props. The recovery timer stops the flashing, shows
 * them again and clears IsRecovering. ObstacleCollider reads IsRecovering to skip damage during
 * that window.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using JLabs.Enum;
using JLabs.Utilities;
using JLabs.Web;
//handles mechanics of touch screen / keyboard input for the player game object

public class DronePhysics : MonoBehaviour {

	public float leftBound=-3.5f;
	public float rightBound=3.5f;
	public float thrustX;
	public float thrustXMultiplier;
	public float maxThrust;
	public float thrustY;
	public bool IsRecovering{get;set;}
	public float recoveryTime;
	public float flashInterval;
	private InputController _input;
	private Rigidbody2D _rb;
	private GameObject[] player;
	private IntervalTimer _recoverTimer;
	private IntervalTimer _flashTimer;


	void Start () {

		player=new GameObject[3];
		player[0]=GameObject.Find("DroneBody");
		player[1]=GameObject.Find("Prop1");
		player[2]=GameObject.Find("Prop2");


		_recoverTimer=new IntervalTimer(recoveryTime);
		_recoverTimer.IntervalReached+=OnPlayerRecovery;
		// Both timers start paused and run only between StartPlayerHit and OnPlayerRecovery.
		_recoverTimer.Pause();

		_flashTimer=new IntervalTimer(flashInterval);
		_flashTimer.IntervalReached+=OnPlayerFlash;
		_flashTimer.Pause();

		_input =new InputController();


		_rb=this.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_input!=null){
			_input.Update();
		}
	}
	void FixedUpdate(){
		UpdateInputMobile();
		_recoverTimer.Update();
		_flashTimer.Update();
	}
	private void UpdateInputEditor(){

		if(Input.GetKey(KeyCode.LeftArrow)){ //left arrow key is pressed
			_rb.AddForce(new Vector2(-thrustX,0));
		}
		if(Input.GetKey(KeyCode.RightArrow)){ 
			_rb.AddForce(new Vector2(thrustX,0));
		}
		if(Input.GetKey(KeyCode.UpArrow)){ 
			_rb.AddForce(new Vector2(0,thrustY));
		}
	}
	
	private void UpdateInputMobile(){
		if(_input.TouchIsInProgress){
			_rb.AddForce(new Vector2(0,thrustY));
		}

		//left stick
		float hMove = CrossPlatformInputManager.GetAxis("Horizontal");
		// An axis of 0.6 with multiplier 20 and maxThrust 10 gives 12, which is clamped to 10.
		hMove*=thrustXMultiplier;
		if(hMove>maxThrust){
			hMove=maxThrust;
		}
		if(hMove<-maxThrust){
			hMove=-maxThrust;
		}
			_rb.AddForce(new Vector2(hMove,0));
			
	}

	public void StartPlayerHit(){
		IsRecovering=true;
		
		_recoverTimer.Resume();
		_flashTimer.Resume();
	}

	private void OnPlayerRecovery(){
		_flashTimer.Pause();
		// Renderers are re-enabled so the drone does not stay hidden when recovery comes during an
		// off phase of the flash.
		ToggleProp(true);
		_recoverTimer.Pause();
		IsRecovering=false;
	}

	private void ToggleProp(bool enabled){
		foreach(GameObject t in player){
			t.GetComponent<Renderer>().enabled=enabled;	
		}
	}

	private void OnPlayerFlash(){
		if(player[0].GetComponent<Renderer>().enabled){
			ToggleProp(false);
		}
		else{
			ToggleProp(true);
		}
	}

}
