/*
 * A health pickup: when the Player enters its trigger it restores GameController health to the
 * maximum, redraws the health HUD and destroys itself. Start finds the Drone, GameController and
 * HealthHUD objects by name.
 */
using UnityEngine;

public class HealthCollider : MonoBehaviour {
	
	private DronePhysics _player;
	private GameController _gc;
	private GameObject _gco;
	private GameObject healthObject;
	private HealthController _hc;

	// Use this for initialization
	void Start () {
		_player=GameObject.Find("Drone").GetComponent<DronePhysics>();
		_gco=GameObject.Find("GameController");
		_gc=_gco.GetComponent<GameController>();
		healthObject=GameObject.Find("HealthHUD");
		_hc=healthObject.GetComponent<HealthController>();
	}
	

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag=="Player"){
			_gc.ResetHealth();
			_hc.RedrawHealth();
			Destroy(this.gameObject);
		}
	}
}
