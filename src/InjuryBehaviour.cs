using UnityEngine;

/// <summary>
/// Injury behaviour.
/// Used to set a player unmowable for a short period of time
/// and to move him around.
/// Usually determined by getting hit or after the player activates
/// his explosion
/// </summary>
public class InjuryBehaviour {

	PlayerBehaviour pb;
	bool injured;
	float injuredAt;
	float injuedTimeout = 1f;
	Vector3 direction;

	public InjuryBehaviour (PlayerBehaviour pb) {
		this.pb = pb;
	}

	public bool isInjured () {
		// This call also applies the knockback, so every call while injured pushes the player
		// again.
		if (Time.time - injuredAt >= injuedTimeout) {
			injured = false;
		}

		if (injured == true) {
			// The push is 6 units per second opposite to direction. Zeroing y afterwards keeps it
			// horizontal but shortens it when direction has height.
			Vector3 newPosition = Vector3.Normalize(direction * -1) * Time.deltaTime*6;
			newPosition.y = 0;
			pb.transform.position += newPosition;
		}
		return injured;
	}

	public void hitMe (Vector3 direction) {
		injured = true;
		injuredAt = Time.time;
		this.direction = direction;
	}

	/// <summary>
	/// A bomb injury is handled exactly like a hit.
	/// </summary>
	public void bombMe (Vector3 direction) {
		injured = true;
		injuredAt = Time.time;
		this.direction = direction;
	}
}
