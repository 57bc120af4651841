using UnityEngine;

public class WalkBehaviour {
	float speed;
	float defaultSpeed = 3;
	float maxSpeed = 7;
	InputManager inputB;
	PlayerBehaviour playerB;

	public WalkBehaviour (PlayerBehaviour pbh) {
		speed = defaultSpeed;
		inputB = new InputManager();
		playerB = pbh;
	}

	/// <summary>
	/// Moves a player based on his input.
	/// </summary>
	public void step () {
		

		float horizontal = inputB.isHorizontal (playerB.playerNumber);
		float vertical = inputB.isVertical (playerB.playerNumber);

		// isInjured also applies the knockback push, so it is called even when walking is skipped.
		if (!playerB.injuryB.isInjured()) {
			walk (horizontal, vertical);
		}

		// Facing still follows input while injured.
		if (horizontal != 0 || vertical != 0) {
			playerB.transform.forward = Vector3.Normalize (new Vector3 (horizontal, 0, vertical));
		}

		fixY ();
	}

	/// <summary>
	/// Changes the player's position
	/// </summary>
	/// <param name="horizontal">Horizontal.</param>
	/// <param name="vertical">Vertical.</param>
	void walk (float horizontal, float vertical) {
		playerB.transform.position += getNewPosition (horizontal, vertical);
	}

	/// <summary>
	/// Gets the new position of a player.
	/// Speeds up while input is held and resets the speed otherwise
	/// </summary>
	/// <returns>The new position.</returns>
	/// <param name="horizontal">Horizontal.</param>
	/// <param name="vertical">Vertical.</param>
	Vector3 getNewPosition (float horizontal, float vertical) {
		if (horizontal != 0 || vertical != 0) {
			// Speed rises by 1 per step, which runs in FixedUpdate: from 3 it reaches the cap of 7
			// after four held steps. Releasing input resets it to 3.
			if (speed < maxSpeed) { 
				speed = speed+1;
			}
		} else {
			speed = defaultSpeed;
		}
		return new Vector3 (horizontal * Time.deltaTime * speed, 0, vertical * Time.deltaTime * speed);
	}

	void fixY () {
		RaycastHit hit;
		// This ray sees every layer. Only a hit on the Island tilts the player to its normal and
		// snaps them 0.03 above it.
		if (Physics.Raycast (playerB.transform.position, -playerB.transform.up, out hit)) {
			Debug.Log (hit.collider.tag);
			if (hit.collider.tag == "Island") {
				Quaternion q = Quaternion.FromToRotation (playerB.transform.up, hit.normal);
				playerB.transform.rotation = q * playerB.transform.rotation;
				playerB.transform.position = new Vector3 ( playerB.transform.position.x, hit.point.y + 0.03f, playerB.transform.position.z );
			}
		}
	}
}
