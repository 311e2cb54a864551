using UnityEngine;

public class BlastController : MonoBehaviour {

	public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the player each frame and stops moving once the player object is destroyed.
		if(player!=null){
			this.gameObject.transform.position=player.transform.position;
		}
	}
}
