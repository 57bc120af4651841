/*
 * Per-player melee and bomb logic, called from PlayerBehaviour's FixedUpdate. It first expires the
 * current action by timestamp, then starts a hit or a bomb from input when the player is free.
 */
using UnityEngine;

public class FightBehaviour {

	InputManager inputB = new InputManager ();
	enum ACTION_TYPES { NONE, BOMB, HIT };
	ACTION_TYPES action;
	float lastStamp;
	float hitTimeout = 1f;
	float bombTimeout = 2f;
	float bombDuration = 0.3f;
	float distance = 2f;
	PlayerBehaviour pb;

	public FightBehaviour (PlayerBehaviour pb) {
		this.pb = pb;
		action = ACTION_TYPES.NONE;
	}

	/// <summary>
	/// Handles the current action of a player.
	/// Checks if an action should be handled and handles it.
	/// </summary>
	public void handleActions () {
		

		// Timers run off lastStamp. For a bomb started at t=10, the collider turns off from t=10.3
		// and the action clears at t=12, so no new action can begin before then.
		if (action == ACTION_TYPES.HIT && lastStamp <= (Time.time - hitTimeout)) {
			action = ACTION_TYPES.NONE;
		}

		if (action == ACTION_TYPES.BOMB && lastStamp <= (Time.time - bombDuration)) {
			pb.GetComponentInChildren<BombBehaviour> ().disableCollider ();
		}

		if (action == ACTION_TYPES.BOMB && lastStamp <= (Time.time - bombTimeout)) {
			action = ACTION_TYPES.NONE;
		}

		// Expiry runs before the injury check, so timers keep counting while the player is being
		// knocked back.
		if (pb.injuryB.isInjured ()) {
			return;
		}

		if (action != ACTION_TYPES.NONE) {
			return;
		}

		if (inputB.isHit (pb.playerNumber) != 0) {
			action = ACTION_TYPES.HIT;
			lastStamp = Time.time;
			hit ();
			return;
		}

		// A hit takes priority, so when both axes are nonzero in the same step only the hit
		// starts.
		if (inputB.isBomb (pb.playerNumber) != 0 && isAllowedToBomb ()) {
			pb.inventoryB.useFloatsam ();
			action = ACTION_TYPES.BOMB;
			lastStamp = Time.time;
			bomb ();
			return;
		}
	}

	bool isAllowedToBomb () {
		return pb.inventoryB.hasFloatsam ();
	}

	void hit () {
		RaycastHit hitInfo;
		if (Physics.Raycast (pb.transform.position, pb.transform.forward, out hitInfo, distance)) {
			
			if (hitInfo.collider.tag == "Player") {
				PlayerBehaviour injuredPlayerBehaviour = hitInfo.transform.gameObject.GetComponent<PlayerBehaviour>();
				injuredPlayerBehaviour.injuryB.hitMe (hitInfo.normal);
			}
		}
	}

	void bomb () {
		pb.GetComponentInChildren<BombBehaviour> ().enableCollider();
	}
}
