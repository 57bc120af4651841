using UnityEngine;

/// <summary>
/// Input manager.
/// Reads the per-player input axes set up in Unity
/// </summary>
public class InputManager {
	public InputManager () {}

	/// <summary>
	/// Determines whether a player pressed left or right key
	/// </summary>
	/// <returns>The horizontal axis value of the passed player.</returns>
	/// <param name="playerNumber">Player number.</param>
	public float isHorizontal (int playerNumber) {
		// Axis names are built as e.g. "Horizontal_1"; each must be set up for players 1 to 4. A
		// nonzero return means the input is active.
		return Input.GetAxis ("Horizontal_" + playerNumber);
	}

	public float isVertical (int playerNumber) {
		return Input.GetAxis ("Vertical_" + playerNumber);
	}

	public float isHit (int playerNumber) {
		return Input.GetAxis ("Hit_" + playerNumber);
	}

	public float isBomb (int playerNumber) {
		return Input.GetAxis ("Bomb_" + playerNumber);
	}
}
