using UnityEngine;
using UnityEngine.SceneManagement;

public class JoinMenuStyler : MonoBehaviour {
	public GameObject[] playerJoinInfo;
	SettingsSingleton adad = new SettingsSingleton();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < adad.getPlayers ().Length; i++) {
			if (adad.getPlayers () [i]) {
				playerJoinInfo [i].SetActive (true);
			} else {
				playerJoinInfo [i].SetActive (false);
			}
		}
	}
}
