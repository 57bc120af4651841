using UnityEngine;
using UnityEngine.SceneManagement;

public class JoinMenuStyler : MonoBehaviour {
	public GameObject[] playerJoinInfo;
	SettingsSingleton settings = new SettingsSingleton();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Shows each player's join info while they are joined. playerJoinInfo needs an entry per
		// players slot.
		for (int i = 0; i < settings.getPlayers ().Length; i++) {
			if (settings.getPlayers () [i]) {
				playerJoinInfo [i].SetActive (true);
			} else {
				playerJoinInfo [i].SetActive (false);
			}
		}
	}
}
