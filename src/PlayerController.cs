using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {

	private InputController _input;
	private Rigidbody2D _rigidBody;
	private Vector2 _playerPos;

	public float drag;
	public float horizontalForceMuliplier;
	public Vector2 velocity;

	float speedX;
	float speedY = -2;

	// Use this for initialization
	void Start () {
		_input = new InputController ();
		_rigidBody = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {

        // Input must update first so TouchIsInProgress reflects this frame before UsePhysics reads
        // it.
        _input.Update();

        UsePhysics();

    }

	/// <summary>
	/// Applies custom up and down movement
	/// </summary>
	void UseNonPhysics()
	{
		if (_input.TouchIsInProgress)	
			speedY = -0.5f;

		float horizontalMovement = CrossPlatformInputManager.GetAxis ("Horizontal");

		// apply forces for a smoother experience
		_rigidBody.AddForce(new Vector2(horizontalMovement * horizontalForceMuliplier , 0));

		if (horizontalMovement < 0)
			speedX = -2;
		if (horizontalMovement > 0)
			speedX = 2;

		float yPos = this.gameObject.transform.position.y;
		yPos += Time.deltaTime * speedY;

		_playerPos.x = this.gameObject.transform.position.x + Time.deltaTime * speedX;
		_playerPos.y = yPos;
		this.gameObject.transform.position = _playerPos;
	}

    /// <summary>
    /// Applies Drag on touch is in Progress, allows for free and smooth movement of player
    /// </summary>
    void UsePhysics()
    {
        // Drag applies only while a touch is in progress; releasing resets drag to zero and
        // gravityScale to 1.
        if (_input.TouchIsInProgress)
        {
            _rigidBody.drag = drag;
        }
        else
        {
			_rigidBody.gravityScale = 1;
			_rigidBody.drag = 0f;
        }

		// Sampled every frame so the collision check reads the velocity from before the contact.
		velocity = _rigidBody.velocity;

        float horizontalMovement = CrossPlatformInputManager.GetAxis("Horizontal");

        // apply forces for a smoother experience
        _rigidBody.AddForce(new Vector2(horizontalMovement * horizontalForceMuliplier, 0));
    }
		

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Obstacle") 
		{
			// Only an obstacle hit while falling faster than 5 units per second destroys the
			// player.
			if (velocity.y < - 5)
				Destroy(this.gameObject);
		}
	}
}
