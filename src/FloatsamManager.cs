using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// floatsam manager.
/// Manages floatsam.
/// Spawns floatsam randomly in intervals
/// </summary>
public class FloatsamManager : MonoBehaviour {

	// maximal amount of floatsam at a time
	int floatsamCountMax = 2;
	// spawn point of floatsam
	float distanceToIsleCenter = 20f;

	float timeToSpawn;
	float lastSpawnTime;

	// time between spawns
	float minTimeToSpawn = 4f;
	float maxTimeToSpawn = 10f;

	// water level to place floatsam
	float waterLevel = 0.2f;

	// All floatsam currently alive
	List<GameObject> floatsams = new List<GameObject>();

	public GameObject floatsamObject;
	public GameObject floatsamObject2;

	// Use this for initialization
	void Start () {
		randomizeTimeToSpawn ();
	}

	/// <summary>
	/// Randomizes the time until next spawn.
	/// </summary>
	void randomizeTimeToSpawn () {
		// The float Range gives a spawn delay of 4 to 10 seconds.
		timeToSpawn = Random.Range (minTimeToSpawn, maxTimeToSpawn);
	}
	
	// Update is called once per frame
	void Update () {
		calcTimeToSpawn();
		// The delay is re-rolled before spawning and the clock restarted after, so every gap gets
		// a fresh random length.
		if (isTimeToSpawn () && isAllowedToSpawn ()) {
			randomizeTimeToSpawn ();
			spawnFloatsam ();
			lastSpawnTime = Time.time;
		}
	}

	void calcTimeToSpawn () {
		// While the maximum is reached, the clock is pinned to now. The next delay only starts
		// counting once a floatsam is killed and frees a slot.
		if (floatsamCountMax == floatsams.Count) {
			lastSpawnTime = Time.time;
		}
	}

	/// <summary>
	/// Determines whether floatsam should be spawned
	/// </summary>
	/// <returns><c>true</c> if spawn time reached; otherwise, <c>false</c>.</returns>
	bool isTimeToSpawn () {
		return Time.time >= lastSpawnTime + timeToSpawn;
	}

	/// <summary>
	/// Determines whether floatsam is allowed to spawn
	/// </summary>
	/// <returns><c>true</c> if is allowed to spawn; otherwise, <c>false</c>.</returns>
	bool isAllowedToSpawn () {
		return floatsams.Count < floatsamCountMax;
	}

	/// <summary>
	/// Spawns the floatsam at a random position.
	/// </summary>
	void spawnFloatsam () {
		Vector3 newPosition = generateRandomPosition ();
		GameObject f = floatsamObject;
		// Each prefab is chosen about half the time.
		if (Random.Range (0.0f, 1f) > .5f) {
			f = floatsamObject2;
		}
		GameObject newFloatsam = Instantiate (f, newPosition, Quaternion.identity);
		newFloatsam.transform.Rotate (0, Random.Range (0.0f, 360.0f), 0);
		floatsams.Add (newFloatsam);
	}

	/// <summary>
	/// Generates the random position for floatsam spawn
	/// </summary>
	/// <returns>The random position.</returns>
	Vector3 generateRandomPosition () {
		float randomAngle = Random.Range (0, 360);
		// The point always lies on a circle of radius distanceToIsleCenter around the world
		// origin, at height waterLevel.
		float x = Mathf.Cos (randomAngle) * distanceToIsleCenter;
		float z = Mathf.Sin (randomAngle) * distanceToIsleCenter;
		return new Vector3 ( x, waterLevel, z );
	}

	/// <summary>
	/// Hides floatsam.
	/// Used when player picks up floatsam
	/// </summary>
	/// <param name="g">floatsam object</param>
	public void hide(GameObject g) {
		// Hidden floatsam stays in the list, so floatsam being carried still counts toward
		// floatsamCountMax.
		g.SetActive (false);
	}

	/// <summary>
	/// Kill floatsam
	/// </summary>
	/// <param name="g">floatsam object</param>
	public void kill (GameObject g) {
		// Only kill removes floatsam from the list, which frees a spawn slot.
		floatsams.Remove (g);
		Destroy (g);

	}

}
