using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GUI.
/// Old graphical user interface.
/// </summary>
public class GUI : MonoBehaviour {

	Text playerOneRating;
	AbyssBehaviour abyss;

	// Use this for initialization
	void Start () {
		// Needs a scene object named RatingOne with a Text component and an object tagged Abyss;
		// otherwise later calls fail on null.
		playerOneRating = GameObject.Find ("RatingOne").GetComponent<Text> ();
		abyss = GameObject.FindGameObjectWithTag ("Abyss").GetComponent<AbyssBehaviour> ();
	}
	
	// Update is called once per frame
	void Update () {
		updateRatings ();
	}

	/// <summary>
	/// Updates the ratings.
	/// </summary>
	void updateRatings () {
		float[] ratings = abyss.getRatings ();
		// Reads the abyss's live array every frame, but only index 0, player one, is shown.
		playerOneRating.text = "" + ratings [ 0 ];
	}

}
