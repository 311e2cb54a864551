using UnityEngine;

/// <summary>
/// Holds references to the two ledge objects and has no behaviour of its own.
/// </summary>
public class CollidingLedgeScript : MonoBehaviour {
	
	public GameObject leftLedge;
	public GameObject rightLedge;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
