/*
 * Drives the player's Animator from PlayerController's state every frame, fires one-shot triggers
 * for swings and explosions, and recolors the mesh and light to match a player number.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

	PlayerController playerController;

	public Animator animator;
	public Renderer rendi;
	public Light playerLight;
	public Material[] playerColorMaterials;
	public Color[] playerColor;

	void Awake(){
		playerController = GetComponent<PlayerController> ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only WALKING sets the walking flag; every other state, KNOCKED_OUT included, clears it.
		if (playerController.playerState == PlayerController.PLAYER_STATES.WALKING) {
			animator.SetBool ("walking", true);
		} else {
			animator.SetBool ("walking", false);
		}
	}

	public void hit () {
		animator.SetTrigger ("bash");
	}

	public void awaitExplosion () {
		animator.SetTrigger ("awaitExplosion");
	}

	public void explode () {
		animator.SetTrigger ("explode");
	}

	public void setPlayerNumber(int number) {

        Debug.Log(number);

        // The materials array is edited in slot 0 and then assigned back as a whole so the
        // renderer takes the change.
        Material[] mats = rendi.materials;
        // Players identified from 1 - 4, but our arrays get indexed from 0-3
		mats [ 0 ] = playerColorMaterials [ number -1 ];
		rendi.materials = mats;
		playerLight.color = playerColor [ number -1 ];
	}
}
