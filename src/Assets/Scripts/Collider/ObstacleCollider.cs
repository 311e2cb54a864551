/*
 * Damages the player when it collides with an obstacle. Unless the drone is recovering, it plays
 * the hit sound, lowers health, redraws the HUD and starts the recovery flash. When health reaches
 * zero, the drone is destroyed, the explosion and die animation play and the timer stops. After
 * 1.5 seconds the retry panel appears.
 */
using UnityEngine;
using System.Collections;

public class ObstacleCollider : MonoBehaviour {
	
	private Animator _anim;
	private GameObject _dieObject;
	private GameObject _hudCanvas;
	private HudCanvasController _canvasController;
	private GameObject _gco;
	private GameController _gc;
	private GameObject healthObject;
	private HealthController _hc;
	private DronePhysics _player;

	// Use this for initialization
	void Start () {
		_dieObject=GameObject.Find("DieAnimObject");
		_player=GameObject.Find("Drone").GetComponent<DronePhysics>();
		_anim=_dieObject.GetComponent<Animator>();
		_hudCanvas=GameObject.Find("HUDCanvas");
		_canvasController=_hudCanvas.GetComponent<HudCanvasController>();
		_gco=GameObject.Find("GameController");
		_gc=_gco.GetComponent<GameController>();
		healthObject=GameObject.Find("HealthHUD");
		_hc=healthObject.GetComponent<HealthController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag=="Player"){
			if(!_player.IsRecovering){
				_gc.PlayHit();
				_gc.DecrementHealth();
				_hc.RedrawHealth();
				_player.StartPlayerHit();
			}
			
			// Checked even during recovery, so any contact at zero health ends the run.
			if(_gc.GetHealth()<=0)
			{
				Destroy(col.gameObject);
				_gc.PlayExplosion();
				_anim.SetTrigger("TriggerDieAnim");
				StartCoroutine(ReStartLevel());
				_gc.OnStopTimer();
			}
		}
	}
	
	IEnumerator ReStartLevel(){
		yield return new WaitForSeconds(1.5f);
		_canvasController.OnShowPanel();
	}
}
