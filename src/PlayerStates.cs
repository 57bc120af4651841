using UnityEngine;

public class PlayerStates {

	static SettingsSingleton instance = null;

	public static bool[] players = new bool[4];
	public static float[] playerRatings = new float[4];
	public static bool[] hasItem = new bool[4];

	public PlayerStates () {}

	/// <summary>
	/// The static arrays hold four slots, one per player, indexed from 0; Instance returns the
	/// static instance field.
	/// </summary>
	public static SettingsSingleton Instance {
		get {
			return instance;
		}
	}
}
