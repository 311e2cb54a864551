/*
 * Keeps the health HUD at a fixed x and a fixed offset above the player's y. On request it shows
 * one icon per health point, as read from GameController.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
	
	public GameObject[] healthObjects;
	public float posX,posY;
	
	private GameObject _player;
	private GameObject _gco;
	private GameController _gc;

	// Use this for initialization
	void Start () {
		_player=GameObject.Find("Drone");
		_gco=GameObject.Find("GameController");
		_gc=_gco.GetComponent<GameController>();
	}
	

	// Update is called once per frame
	void Update () {
		if(_player!=null){
			_pos.y=_player.transform.position.y+posY;
			_pos.x=posX;
			_pos.z=1;
			this.gameObject.transform.position=_pos;	
		}
		
	}
	
	public void RedrawHealth(){
		for(int i=0;i<3;i++){
			healthObjects[i].SetActive(false);
		}
		
		// healthObjects needs at least three entries, and at least as many as the current health.
		for(int i=0;i<_gc.GetHealth();i++){
			healthObjects[i].SetActive(true);
		}
	}
	
	
	private Vector3 _pos=new Vector3(0,0,0);
}
