using UnityEngine;

/// <summary>
/// Camera behaviour.
/// Camera follows a curved path around the island
/// </summary>
public class CameraBehaviour : MonoBehaviour {
	GameObject island;

	// Use this for initialization
	void Start () {
		island = GameObject.FindGameObjectWithTag ("Island");
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (island.transform);
		// Translate works in local space. Stepping sideways while looking at the island circles
		// the camera around it at one unit per second.
		transform.Translate (Vector3.right * Time.deltaTime);
	}
}
