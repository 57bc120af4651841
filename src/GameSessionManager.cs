using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Game session manager.
/// </summary>
public class GameSessionManager : MonoBehaviour {

	public GameObject player;
    /// <summary>
    /// SettingsSingleton keeps its data in static fields, so this fresh instance sees the players
    /// who joined on the join screen.
    /// </summary>
    SettingsSingleton settings = new SettingsSingleton();
	GameObject[] players = new GameObject[ 4 ];

	// Use this for initialization
	void Start () {
        bool[] joinedPlayers = settings.getPlayers();
		for (int i = 0; i < 4; i++) {
			if (joinedPlayers[ i ]) {
				players [ i ] = Instantiate (player, generateRandomPosition (i), Quaternion.identity);
				// i is the 0-based slot; player numbers start at 1.
				players [ i ].GetComponent<PlayerController> ().changeNumber (i+1);
			}
		}
	}

	/// <summary>
	/// Generates the random position for player spawn
	/// </summary>
	/// <returns>The random position.</returns>
	Vector3 generateRandomPosition (int i) {
		// Each slot gets its own 80 degree arc at radius 8 and height 6. Example: i = 1 gives 0 to
		// 80 degrees, i = 0 gives -90 to -10.
		float minAngle = (i - 1) * 90;
		float maxAngle = (i - 1) * 90 + 80;
		float randomAngle = Random.Range (minAngle, maxAngle) * Mathf.Deg2Rad;
		float x = Mathf.Cos (randomAngle) * 8;
		float z = Mathf.Sin (randomAngle) * 8;
		return new Vector3 ( x, 6, z );
	}
	
	// Update is called once per frame
	void Update () {

        // Returns to the join screen as soon as one player or none is left alive.
        if (settings.areAllPlayersDead() || settings.isPlayerWinner()) {
            SceneManager.LoadScene("JoinScreen");
        }
    }


}
