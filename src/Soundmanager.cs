using UnityEngine;

/// <summary>
/// Soundmanager.
/// A singleton that is used to play generic sounds.
/// </summary>
public class Soundmanager : MonoBehaviour {

	public static Soundmanager Instance;
	public AudioSource tschingsound;
	public AudioSource boomsound;

	// Use this for initialization
	void Start () {
		// Instance stays null until this Start runs, so earlier calls to tsching or boom find
		// nothing.
		Instance = this;
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Plays the tsching sound.
	/// </summary>
	public void tsching () {
		tschingsound.Play ();
	}

	/// <summary>
	/// Plays the boom sound.
	/// </summary>
	public void boom () {
		boomsound.Play ();
	}
}
