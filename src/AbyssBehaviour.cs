using UnityEngine;

/// <summary>
/// Abyss behaviour. Used to deliver floatsam and calulate ratings
/// </summary>
public class AbyssBehaviour : MonoBehaviour {

	float[] ratings;
	float startRating = 0.5f;
	float reduction = 0.01f;

	// Use this for initialization
	void Start () {
		ratings = new float[] { startRating, startRating, startRating, startRating };
	}
	
	// Update is called once per frame
	void Update () {
		// Ratings fall by reduction per second and are clamped to the range 0 to 1. At 0.01 per
		// second a rating of 0.5 reaches 0 after 50 seconds.
		for (int i = 0; i <= 3; i++) {
			ratings [ i ] -= reduction * Time.deltaTime;
			if (ratings[i] > 1) { ratings[i] = 1; }
			if (ratings[i] < 0) { ratings[i] = 0; }
		}
	}

	/// <summary>
	/// Adds the delivery to the abyss. Adds delivery rating to the player
	/// </summary>
	/// <param name="playerNumber">Player number.</param>
	/// <param name="deliveryClassification">Delivery classification.</param>
	public void deliver(int playerNumber, float deliveryClassification) {
		// playerNumber is 1 to 4 and maps to index 0 to 3. The sum is not clamped here; the next
		// Update caps it at 1.
		ratings [playerNumber - 1] += deliveryClassification;
	}

	/// <summary>
	/// Gets the ratings.
	/// </summary>
	/// <returns>The ratings.</returns>
	public float[] getRatings() {
		// Returns the live array, so callers see later changes and their writes reach the abyss.
		return ratings;
	}
}
