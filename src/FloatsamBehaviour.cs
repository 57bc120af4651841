using UnityEngine;

/// <summary>
/// floatsam behaviour.
/// floatsam floats towards the island
/// </summary>
public class FloatsamBehaviour : MonoBehaviour {

	Vector3 islandsCenter;
	float speed = 1.5f;
	float waterLevel = 0.25f;
	bool isFloating;
	public bool isLiving;

	// Use this for initialization
	void Start () {
		isFloating = true;
		isLiving = true;
		GameObject island = GameObject.FindGameObjectWithTag ("Island");
		// The target is the island's bounds centre lowered to water height, so floatsam heads
		// inward at water level.
		islandsCenter = island.GetComponent<Renderer>().bounds.center;
		islandsCenter.y = waterLevel;
	}

	void Update() {
		float step = speed * Time.deltaTime;
		// MoveTowards never overshoots, so floatsam that never touches the island stops at that
		// centre.
		if (isFloating) { transform.position = Vector3.MoveTowards (transform.position, islandsCenter, step); }
	}

	/// <summary>
	/// floatsam Behaviours stops floating whenever the island is hit
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnCollisionEnter (Collision collision) {
		if (collision.collider.tag == "Island") {
			// Once the island is touched, floating stays off for good.
			isFloating = false;
		}
	}
}
