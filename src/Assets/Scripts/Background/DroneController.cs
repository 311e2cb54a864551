/*
 * Moves a background drone by hand each frame. Holding a touch makes it fall slowly and releasing
 * makes it fall faster. The horizontal axis keeps adding to a horizontal velocity that is never
 * damped, and entering a Boundary trigger reverses that velocity. Position advances by velocity
 * times frame time rather than through physics.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class DroneController : MonoBehaviour {
	
	public float speed;
	// Use this for initialization
	void Start () {
		_input=new InputController();
	}
	

	public float bounceFactor;
	private float xPos;
	public float velocityX;
	private Direction _direction;
	void Update () {
		_input.Update();
		if(_input.TouchIsInProgress){
			speedY=-0.5f;
		}
		else {
			speedY=-2;
		}
		float hMove = CrossPlatformInputManager.GetAxis("Horizontal");
		if(hMove<0){
			velocityX+=-speed;
		}
		
		if(hMove>0){
			velocityX+=speed;
		}
		
		_playerPos.x=this.gameObject.transform.position.x + Time.deltaTime*velocityX;
		_playerPos.y=this.gameObject.transform.position.y + Time.deltaTime*speedY;
		this.gameObject.transform.position=_playerPos;
		
	}
	
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag=="Boundary") {
			velocityX=-velocityX;
		}
		
	}
	
	private Vector2 _playerPos = new Vector2(0,0);
	private float speedY=-2f;
	
	
	private InputController _input;
}
