/*
 * Flies a background drone without physics: a held touch adds thrust to vertical velocity each
 * frame, otherwise gravity is subtracted, and the horizontal axis keeps adding to horizontal
 * velocity. Position moves by velocity times frame time. Entering an Obstacle trigger sets
 * vertical velocity to 1 or -1, opposite its sign, and leaves it unchanged when it is exactly
 * zero.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
//script for a background drone
public class DronePilot : MonoBehaviour {
	
	public float speed;
	public float thrust;
	public float gravity;
	public float maxThrust;
	public float minGravity;

	// Use this for initialization
	void Start () {
		_input=new InputController();
	}

	private float xPos;
	public float velocityX;
	public float velocityY;
	private Direction _direction;
	
	// Update is called once per frame
	void Update () {
		_input.Update();
			if(_input.TouchIsInProgress){
				velocityY+=thrust;
			}
			else {
				velocityY-=gravity;
			}

			float hMove = CrossPlatformInputManager.GetAxis("Horizontal");
			if(hMove<0){
				velocityX+=-speed;
			}
			
			if(hMove>0){
				velocityX+=speed;
			}
			

			_playerPos.x=this.gameObject.transform.position.x + Time.deltaTime*velocityX;
			_playerPos.y=this.gameObject.transform.position.y + Time.deltaTime*velocityY;
			this.gameObject.transform.position=_playerPos;
	}
	
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag=="Boundary") {
			
		}
		
		if(col.gameObject.tag=="Obstacle"){
				if(velocityY>0){
					velocityY=-1;
				}
				else if(velocityY<0){
					velocityY=1;
				}
		}
	}
	
	private Vector2 _playerPos = new Vector2(0,0);
	private InputController _input;
}
