/*
 * Runs one player as a per-frame state machine. Idle and walking read input to move over the
 * island and to swing or arm a bomb; knock-outs push along a stored direction; an armed bomb
 * explodes after a delay; a DeathZone marks the player dead in the shared settings.
 */
using UnityEngine;

/// <summary>
/// Player controller.
/// Handles player input and output
/// </summary>
public class PlayerController : MonoBehaviour {

    public enum PLAYER_STATES {
		IDLE,
		KNOCKED_OUT,
		AWAIT_EXPLOSION,
		EXPLODE,
		DYING,
		WALKING
	}

	public enum ACTION_TYPES {
		NONE,
		BOMB,
		HIT
	}

	public int playerNumber = 1;
    SettingsSingleton settings = new SettingsSingleton();
	Light innerLight;
	InventoryBehaviour inventory;
	AnimationManager animationManager;

	public PLAYER_STATES playerState;
	float walkspeed = 9;
	float hitDistance = 2.5f;
	float hitTimeout = 0.5f;
	float lastHit = 1;
	float knockedOutDuration;
	float knockedOutTimer;
	Vector3 knockDirection;
	float knockStrength;
	float bombDuration = 1;
	float bombTimeoutToExplosion = 1.5f;
	ACTION_TYPES action;
	float bombInitialized;

	void Awake(){
		animationManager = GetComponent<AnimationManager> ();
	}

	void Start () {
		// Built in Start, which runs after changeNumber has set playerNumber on a freshly spawned
		// player, so the inventory captures the right number.
		inventory = new InventoryBehaviour (this);
		innerLight = transform.FindChild ("Young_MicroBoy/Grp_Joints1/Jnt_Center/Jnt_Hips/InnerLight").GetComponent<Light>();
	}

	void Update () {
		handlePlayerState ();
		switchLight ();
	}

	void switchLight () {
		if (inventory.hasFloatsam()) {
			innerLight.enabled = true;
		} else {
			innerLight.enabled = false;
		}
	}

	public void changeNumber (int number) {
		playerNumber = number;
		animationManager.setPlayerNumber (number);
	}

	void handleStateChange(PLAYER_STATES newState) {
		// Re-entering the same state is ignored, so triggers and the boom sound fire once per
		// transition.
		if (newState == playerState) {
			return;
		}
		switch(newState){
		case PLAYER_STATES.AWAIT_EXPLOSION:
			animationManager.awaitExplosion ();
			break;
		case PLAYER_STATES.EXPLODE:
			animationManager.explode ();
			Soundmanager.Instance.boom ();
			break;
		default:
			break;
		}
		playerState = newState;
	}

	// check because of collision
	void OnCollisionEnter (Collision collision) {
		string tag = collision.collider.tag;
		if (tag == "DeathZone") {
			inventory.useFloatsam ();
			// The state is set directly here; the next handlePlayerState records the death and
			// destroys the object.
			playerState = PLAYER_STATES.DYING;
		} else if (tag == "Abyss" || tag == "Floatsam") {
			inventory.handleCollision (collision);
		}
	}

	void handleMovement(float hor, float vert, float speed) {
		RaycastHit hit;
		// Casts down from one unit above against the Floor layer only. The position moves only
		// when the hit is tagged Island, but the facing still turns.
		if (Physics.Raycast (transform.position + new Vector3(0, 1, 0), -transform.up, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Floor"))) {
			Debug.Log (hit.collider.tag);
			if (hit.collider.tag == "Island") {
				Quaternion q = Quaternion.FromToRotation (transform.up, hit.normal);
				transform.rotation = q * transform.rotation;
				transform.position = new Vector3 ( transform.position.x + hor * Time.deltaTime * speed, hit.point.y + 0.03f, transform.position.z + vert * Time.deltaTime * speed );
			}
		}
		if (hor != 0 || vert != 0) {
			transform.forward = Vector3.Normalize (new Vector3 (hor, 0, vert));
		}
	}

	void handleAttacks () {		
		float hit = Input.GetAxis ("Hit_" + playerNumber);
		float bomb = Input.GetAxis ("Bomb_" + playerNumber);
		RaycastHit hitInfo;
		Debug.DrawRay( transform.position + new Vector3( 0, 0.4f, 0 ), transform.forward, Color.red );
		// At most one swing per 0.5 seconds. The ray starts 0.4 above the origin and reaches twice
		// hitDistance, which is 5 units.
		if (hit > 0 && (Time.time - lastHit) > hitTimeout) {
			lastHit = Time.time;
			animationManager.hit ();
			Soundmanager.Instance.tsching ();
			if (Physics.Raycast (transform.position + new Vector3 (0, 0.4f, 0), transform.forward, out hitInfo, hitDistance * 2)) {
				if (hitInfo.collider.tag == "Player") {
					Vector3 direction = hitInfo.transform.position - transform.position;
					PlayerController otherPlayerController = hitInfo.collider.transform.GetComponent<PlayerController> ();
					otherPlayerController.hit (ACTION_TYPES.HIT, direction);
				}
			}
		}
		// Arming leaves idle or walking, so input stops being read until the blast ends, and only
		// then is the floatsam spent.
		if (bomb > 0 && inventory.hasFloatsam ()) {
			handleStateChange (PLAYER_STATES.AWAIT_EXPLOSION);
			bombInitialized = Time.time;
		}
	}

	void handlePlayerState () {
        

		if (playerState == PLAYER_STATES.KNOCKED_OUT) {
			handleMovement (knockDirection.x, knockDirection.z, knockStrength);
			if (Time.time - knockedOutDuration >= knockedOutTimer) {
				handleStateChange (PLAYER_STATES.IDLE);
			}
		}

		if (playerState == PLAYER_STATES.WALKING || playerState == PLAYER_STATES.IDLE) {
			float hor = Input.GetAxis ("Horizontal_" + playerNumber);
			float vert = Input.GetAxis ("Vertical_" + playerNumber);

			if (hor == 0 && vert == 0) {
				handleStateChange (PLAYER_STATES.IDLE);
			} else {
				handleStateChange (PLAYER_STATES.WALKING);
			}
			handleMovement (hor, vert, walkspeed);
			handleAttacks ();
		}

		// AWAIT_EXPLOSION to EXPLODE
		if (playerState == PLAYER_STATES.AWAIT_EXPLOSION && (Time.time - bombTimeoutToExplosion) >= bombInitialized) {
			// If the bomb was armed at t=10, EXPLODE starts at t=11.5 and the stamp resets,
			// keeping the collider on until t=12.5.
			handleStateChange (PLAYER_STATES.EXPLODE);
			bombInitialized = Time.time;
			gameObject.GetComponentInChildren<BombBehaviour> ().enableCollider();
		}
		// EXPLODE to IDLE
		if (playerState == PLAYER_STATES.EXPLODE && (Time.time - bombDuration) >= bombInitialized) {
			handleStateChange (PLAYER_STATES.IDLE);
			gameObject.GetComponentInChildren<BombBehaviour> ().disableCollider();
			inventory.useFloatsam ();
		}

		if (playerState == PLAYER_STATES.DYING) {
            Debug.Log("Player " + playerNumber + " is dead!");
            // Clears the shared alive flag that GameSessionManager polls to end the round.
            settings.playerDied(playerNumber);
			Destroy (gameObject);
		}
	}
		
	public void hit (ACTION_TYPES type, Vector3 direction) {
		// A player who is arming or exploding ignores both hits and blasts.
		if (playerState != PLAYER_STATES.AWAIT_EXPLOSION && playerState != PLAYER_STATES.EXPLODE) {
			if (type == ACTION_TYPES.HIT) {
				handleStateChange (PLAYER_STATES.KNOCKED_OUT);
				knockedOutTimer = Time.time;
				knockDirection = Vector3.Normalize (direction);
				// Strength falls with distance and floors at zero: at 1 unit it is 17 × 1.5 =
				// 25.5, and at 2.5 units or more it is 0.
				knockStrength = Mathf.Max (0, 17 * (hitDistance - Vector3.Magnitude (direction)));
				knockedOutDuration = 0.2f;
			}
			if (type == ACTION_TYPES.BOMB) {
				handleStateChange (PLAYER_STATES.KNOCKED_OUT);
				knockedOutTimer = Time.time;
				knockDirection = Vector3.Normalize (direction);
				// At 1 unit this gives 16 × 3 = 48; at 5 units it gives -16, which pushes the
				// player in the opposite direction.
				knockStrength = 16 * (4 - Vector3.Magnitude (direction));
				knockedOutDuration = 0.5f;
			}
		}
	}
}
