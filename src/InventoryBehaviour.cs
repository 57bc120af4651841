using UnityEngine;

/// <summary>
/// Inventory behaviour.
/// Held by PlayerController.
/// Handles floatsam
/// </summary>
public class InventoryBehaviour {

	PlayerController playerController;
	int playerNumber;
	GameObject currFloatsam;
	float gatherTime;
	float cookingTime;
	float minCookingTime = 5f;
	float maxCookingTime = 10f;

	public InventoryBehaviour (PlayerController playerController) {
		this.playerController = playerController;
		// The number is copied once here; later changes to the controller's number don't reach
		// this copy.
		playerNumber = playerController.playerNumber;
	}

	/// <summary>
	/// Determines if the player collided with floatsam or with the abyss
	/// </summary>
	/// <param name="collision">Collision.</param>
	public void handleCollision (Collision collision) {
		Collider collider = collision.collider;
		// Only one floatsam can be carried at a time.
		if (collider.tag == "Floatsam" && !hasFloatsam()) {
			gatherFloatsam (collider.gameObject);
		}

		if (collider.tag == "Abyss" && hasFloatsam()) {
			deliverFloatsam ();
		}
	}

	void gatherFloatsam (GameObject g) {
		FloatsamManager floatsamMan = GameObject.FindGameObjectWithTag ("Island").GetComponent<FloatsamManager> ();
		gatherTime = Time.time;
		currFloatsam = g;
		// It is hidden rather than killed, so it keeps its place in the manager's list until
		// delivered or used.
		floatsamMan.hide (g);
		// Cooking takes a random 5 to 10 seconds.
		cookingTime = Random.Range (minCookingTime, maxCookingTime);
	}

	void deliverFloatsam () {
		AbyssBehaviour abyssBehaviour = GameObject.FindGameObjectWithTag ("Abyss").GetComponent<AbyssBehaviour>();
		// Example: held for 6 s with cookingTime 8 adds 0.75. Holding longer than cookingTime adds
		// more than 1, which the abyss caps.
		float deliveryClassification = Mathf.Abs((Time.time - gatherTime) / (cookingTime));
		abyssBehaviour.deliver (playerNumber, deliveryClassification);
		destroyFloatsam ();
	}

	void destroyFloatsam () {
		FloatsamManager floatsamMan = GameObject.FindGameObjectWithTag ("Island").GetComponent<FloatsamManager> ();
		floatsamMan.kill (currFloatsam);
		// Clearing this makes hasFloatsam false again.
		currFloatsam = null;
	}

	/// <summary>
	/// Determines if player has floatsam
	/// </summary>
	/// <returns><c>true</c> if has floatsam; otherwise, <c>false</c>.</returns>
	public bool hasFloatsam () {
		return currFloatsam != null;
	}

	/// <summary>
	/// Uses floatsam
	/// </summary>
	public void useFloatsam () {
		// Does nothing when empty-handed, so death and bomb paths can call it unconditionally.
		if (hasFloatsam()) {
			destroyFloatsam ();
		}

	}
}
