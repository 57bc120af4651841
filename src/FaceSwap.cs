/*
 * Shows a random face every 2 to 5 seconds by shifting the main texture offset of the second
 * material.
 */
using UnityEngine;

public class FaceSwap : MonoBehaviour {

	float swaptime;
	float timeCount;
	float minTime = 2f;
	float maxTime = 5f;
	Material mat;

	void Awake()
	{
		mat = gameObject.GetComponent<SkinnedMeshRenderer> ().materials [ 1 ];
		if (mat == null) {
			Debug.Log ("mat is null!!");
		}
	}

	// Use this for initialization
	void Start () {
		newFace ();
	}
	
	// Update is called once per frame
	void Update () {
		timeCount += Time.deltaTime;
		if (timeCount >= swaptime) {
			newFace ();
		}
	}

	void newFace () {
		Vector2 offs;
		// Offsets land on a 2-by-4 grid: x is 0 or 0.5, and y is 0, 0.25, 0.5 or 0.75.
		offs.x = Random.Range(0, 2) * 0.5f;
		offs.y = Random.Range(0, 4) * 0.25f;
		mat.SetTextureOffset("_MainTex", offs);

		swaptime = Random.Range (minTime, maxTime);
		timeCount = 0;
	}
}
