using UnityEngine;

public class PlayerCam : MonoBehaviour {

	public GameObject player;
	public float playerInitYPos;

	private Vector3 _camPos;

	// Use this for initialization
	void Start () {
		_camPos = this.gameObject.transform.position;
	}

	// Update is called once per frame
	void Update () { 

		if (player != null) {
			// Only Y follows the player, offset by playerInitYPos; X and Z keep their Start
			// values.
			_camPos.y = player.gameObject.transform.position.y - playerInitYPos;
			this.gameObject.transform.position = _camPos; 
		}
	}
}
