using UnityEngine;

/// <summary>
/// setting singleton.
/// used to access player data from any entry point in the application
/// is reset and loaded when a new game is initialized
/// </summary>
public class SettingsSingleton {

    /// <summary>
    /// Every field is static, so each new SettingsSingleton() shares the same join and alive state
    /// across scenes.
    /// </summary>
    static SettingsSingleton instance = null;

    // All players joined the game
    static bool[] players = new bool[4];
    // All living players
    static bool[] playersAlive = new bool[4];


	public SettingsSingleton(){}

	public static SettingsSingleton Instance {
		get {
			return instance;
		}
	}

    public void joinGame(int number)
    {
        // number is 1 to 4. Joining also marks the player alive.
        players[number - 1] = true;
        playersAlive[number - 1] = true;
    }

    public void playerDied(int number)
    {
        playersAlive[number - 1] = false;
    }

    public void resetPlayersAlive()
    {
        for (int i = 0; i < 4; i++) {
            // Every joined player starts the next round alive.
            playersAlive[i] = players[i];
        }
    }

    public bool isPlayerWinner()
    {
        int livingPlayer = 0;
        for (int i = 0; i < 4; i++) {
            if (playersAlive[i] && players[i]) {
                livingPlayer++;
            }
        }
        // True only for exactly one survivor among joined players.
        return livingPlayer == 1;
    }

    public bool areAllPlayersDead()
    {
        for (int i = 0; i < 4; i++) {
            if (playersAlive[i] && players[i])
            {
                return false;
            }
        }
        // Also true when nobody has joined.
        return true;
    }

    public void leaveGame(int number)
    {
        // Only the joined flag is cleared; the checks above require both flags.
        players[number - 1] = false;
    }

    public bool[] getPlayers()
    {
        // Returns the live static array shared by all instances.
        return players;
    }

    public int numberOfPlayers()
    {
        int numberOfPlayers = 0;
        for (int i = 0; i < 4; i++)
        {
            if (players[i])
            {
                numberOfPlayers++;
            }
        }
        return numberOfPlayers;
    }
}
