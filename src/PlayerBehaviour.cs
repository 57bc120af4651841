/*
 * Bundles a player's walk, fight and injury helpers, stepping movement and then combat on each
 * physics tick, and removes the player when it touches a DeathZone.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {

	public int playerNumber = 1;
	public WalkBehaviour walkB;
	public FightBehaviour fightB;
	public InjuryBehaviour injuryB;
	public InventoryBehaviour inventoryB;
	float curDir;

	PlayerBehaviour () {
		walkB = new WalkBehaviour (this);
		fightB = new FightBehaviour (this);
		injuryB = new InjuryBehaviour (this);
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate() {
		walkB.step ();
		fightB.handleActions ();
	}

	void OnCollisionEnter (Collision collision) {
		inventoryB.handleCollision (collision);
		Debug.Log ("Collision");
		if (collision.collider.tag == "DeathZone") {

			Debug.Log ("DeathZone Collision");
			// The held floatsam is released through the inventory before the player object is
			// destroyed.
			inventoryB.useFloatsam ();
			Destroy (gameObject);
		}
	}
}
