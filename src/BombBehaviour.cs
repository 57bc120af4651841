using UnityEngine;

/// <summary>
/// Bomb behaviour.
/// </summary>
public class BombBehaviour : MonoBehaviour {

	SphereCollider collider;
	float timeout = 3;

	public void Start () {
		// The collider starts disabled, so the bomb only reaches players between enableCollider
		// and disableCollider.
		collider = GetComponent<SphereCollider> ();
		collider.enabled = false;
	}

	public void enableCollider () {
		collider.enabled = true;	
	}

	public void disableCollider () {
		collider.enabled = false;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// Tells player to handle bomb event after trigger after exploding
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			// This points from the bomb to the player. Its length sets the knock strength in
			// PlayerController.hit, so nearer players are thrown harder.
			Vector3 direction = other.gameObject.transform.position - transform.position;
			PlayerController otherPlayerController = other.gameObject.GetComponent<PlayerController> ();
			otherPlayerController.hit (PlayerController.ACTION_TYPES.BOMB, direction);
		}
	}
}
