using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Ui event handler.
/// Managers actions on the join menu screen
/// </summary>
public class UiEventHandler : MonoBehaviour {

    SettingsSingleton settings = new SettingsSingleton();
    public GameObject playerjoinwidget;
    GameObject[] playerjoinwidgets = new GameObject[4];

    /// <summary>
    /// Replaces the scene.
    /// used to load new scenes
    /// </summary>
    /// <param name="scene">Scene.</param>
    public void replaceScene (string scene) {
		SceneManager.LoadScene (scene);
	}

    public void endGame()
    {
        Application.Quit();
    }

	void Start () {
        // Clears the deaths from the last round each time the menu scene starts.
        settings.resetPlayersAlive();
	}
	
	void Update () {
        for (int i = 1; i <= 4; i++)
        {
            // Buttons Join_1 to Join_4 and Leave_1 to Leave_4 map directly to player numbers 1 to
            // 4.
            if (Input.GetButtonDown("Join_"+i))
            {
                settings.joinGame(i);
            }
            if (Input.GetButtonDown("Leave_"+i))
            {
                settings.leaveGame(i);
            }
        }
        // A game needs at least two joined players.
        if (Input.GetButtonDown("Start") && settings.numberOfPlayers() > 1)
        {
            SceneManager.LoadScene("Game");
        }
    }
}
