/*
 * Drives the example game through the stub engine under xUnit: each test feeds Program.Run strings
 * of held inputs and then checks scenes, player states, positions, sounds and ratings. The
 * constructor resets the static state shared between tests, and StartGame, Player, Place and
 * WaitForFloatsams are the common steps the game tests build on. Destroyed objects are detected by
 * comparing them with null, which Object's == allows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using States = PlayerController.PLAYER_STATES;

// The engine's state and SettingsSingleton are static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test drives the example's scenes with held inputs, from the join screen with no player joined
/// </summary>
public class GameTests {

	/// <summary>
	/// Debug.Log writes to Console.Error, silenced here; every slot then leaves so no player stays
	/// joined from an earlier test, and the static record of played sounds is emptied.
	/// </summary>
	public GameTests () {
		Console.SetError (TextWriter.Null);
		Program.Setup ();
		Program.Run ("");
		Program.Run ("Leave_1 Leave_2 Leave_3 Leave_4");
		AudioSource.played.Clear ();
	}

	static void StartGame () {
		// Each join gets its own step; Start's scene switch through SceneManager only takes effect
		// at the end of that step.
		Program.Run ("Join_1");
		Program.Run ("Join_2");
		Program.Run ("Start");
		Program.Run ("100");
	}

	static PlayerController Player (int number) {
		return Object.FindObjectsOfType<PlayerController> ().Single (p => p.playerNumber == number);
	}

	static void Place (PlayerController player, float x, float z) {
		player.transform.position = new Vector3 (x, 0.53f, z);
	}

	static GameObject[] WaitForFloatsams (int count) {
		// Gives up after 1500 steps even if fewer than count have spawned, so callers indexing the
		// result then fail.
		for (int i = 0; i < 1500 && GameObject.FindGameObjectsWithTag ("Floatsam").Length < count; i++) { Program.Run (""); }
		return GameObject.FindGameObjectsWithTag ("Floatsam");
	}

	static AbyssBehaviour Abyss () {
		return GameObject.FindGameObjectWithTag ("Abyss").GetComponent<AbyssBehaviour> ();
	}

	[Fact]
	public void JoinAndLeaveShowTheJoinInfosOfTheJoinedPlayers () {
		JoinMenuStyler menu = Object.FindObjectsOfType<JoinMenuStyler> ().Single ();
		Program.Run ("Join_1 Join_3");
		Assert.Equal (new [] { true, false, true, false }, menu.playerJoinInfo.Select (g => g.activeSelf));
		Program.Run ("Leave_1");
		// A fresh SettingsSingleton sees the earlier joins and leaves, since its state is static.
		Assert.Equal (new [] { false, false, true, false }, new SettingsSingleton ().getPlayers ());
		Assert.Equal (new [] { false, false, true, false }, menu.playerJoinInfo.Select (g => g.activeSelf));
	}

	[Fact]
	public void StartLoadsTheGameWithTwoPlayersOnly () {
		Program.Run ("Join_1");
		Program.Run ("Start");
		Assert.Equal ("JoinScreen", Engine.scene);
		Program.Run ("Join_2");
		Program.Run ("Start");
		Assert.Equal ("Game", Engine.scene);
	}

	[Fact]
	public void EachJoinedPlayerSpawnsWithItsNumberAndColours () {
		StartGame ();
		PlayerController[] players = Object.FindObjectsOfType<PlayerController> ();
		Assert.Equal (new [] { 1, 2 }, players.Select (p => p.playerNumber).OrderBy (n => n));
		foreach (PlayerController p in players) {
			AnimationManager animation = p.GetComponent<AnimationManager> ();
			Assert.Same (animation.playerColorMaterials [p.playerNumber - 1], p.GetComponentInChildren<SkinnedMeshRenderer> ().materials [0]);
			Assert.Equal (animation.playerColor [p.playerNumber - 1], Program.InnerLight (p).color);
		}
	}

	[Fact]
	public void WalkingMovesThatPlayerOnTheIslandTop () {
		StartGame ();
		PlayerController one = Player (1), two = Player (2);
		Place (one, -5, 5);
		Place (two, 5, -5);
		Program.Run ("10 Horizontal_1=1");
		// Expected x is -5 + 10 * 9 * 0.02 = -3.2: ten steps of Time.deltaTime 0.02 at 9 units a
		// second.
		Assert.Equal (-5 + 10 * 9 * 0.02, one.transform.position.x, 3);
		Assert.Equal (0.53, one.transform.position.y, 3);
		Assert.Equal (1, one.transform.forward.x, 3);
		Assert.Equal (States.WALKING, one.playerState);
		Assert.True (one.GetComponent<AnimationManager> ().animator.GetBool ("walking"));
		Assert.Equal (5, two.transform.position.x, 3);
		Assert.Equal (States.IDLE, two.playerState);
	}

	[Fact]
	public void AHitKnocksOutThePlayerInFront () {
		StartGame ();
		PlayerController one = Player (1), two = Player (2);
		Animator animator = one.GetComponent<AnimationManager> ().animator;
		Place (one, -3, 5);
		Place (two, -1.5f, 5);
		// One step walking right turns player one toward player two, 1.5 units away, without a
		// bash.
		Program.Run ("Horizontal_1=1");
		Assert.False (animator.GetBool ("bash"));
		Program.Run ("Hit_1");
		Assert.True (animator.GetBool ("bash"));
		Assert.Contains ("tsching", AudioSource.played);
		Assert.Equal (States.KNOCKED_OUT, two.playerState);
		Program.Run ("15");
		// After 15 steps two is pushed past x = 0 and idle again.
		Assert.True (two.transform.position.x > 0);
		Assert.Equal (States.IDLE, two.playerState);
		// beyond hitDistance but in the ray's reach: knocked out, not pulled in
		Program.Run ("15");
		Place (two, -3 + 3.5f, 5);
		Program.Run ("Hit_1");
		Assert.Equal (States.KNOCKED_OUT, two.playerState);
		Program.Run ("15");
		Assert.True (two.transform.position.x >= 0.5f);
	}

	[Fact]
	public void FloatsamSpawnsAtMostTwoAndStopsAtTheIsland () {
		StartGame ();
		// Checked on every step, so a single moment with three floatsams fails.
		for (int i = 0; i < 1750; i++) {
			Program.Run ("");
			Assert.True (GameObject.FindGameObjectsWithTag ("Floatsam").Length <= 2);
		}
		GameObject[] floatsams = GameObject.FindGameObjectsWithTag ("Floatsam");
		Assert.Equal (2, floatsams.Length);
		Vector3[] stopped = floatsams.Select (f => f.transform.position).ToArray ();
		Program.Run ("50");
		for (int i = 0; i < 2; i++) {
			Vector3 p = floatsams [i].transform.position;
			// Exact equality: 50 more steps must not move a stopped floatsam at all, and its
			// larger of |x| and |z| lies between 10 and 11.
			Assert.Equal (stopped [i], p);
			Assert.InRange (Math.Max (Math.Abs (p.x), Math.Abs (p.z)), 10, 11);
		}
	}

	[Fact]
	public void CarriedFloatsamIsDeliveredToTheAbyss () {
		StartGame ();
		PlayerController one = Player (1);
		Place (one, 0, -4);
		GameObject[] floatsams = WaitForFloatsams (2);
		// One unit above the player, the floatsam is hidden by the next step and the player's
		// inner light turns on.
		floatsams [0].transform.position = one.transform.position + Vector3.up;
		Program.Run ("");
		Assert.False (floatsams [0].activeSelf);
		Assert.True (Program.InnerLight (one).enabled);
		floatsams [1].transform.position = one.transform.position + Vector3.up;
		Program.Run ("");
		Assert.True (floatsams [1].activeSelf);
		float rating = Abyss ().getRatings () [0];
		// Twenty steps of +z from z = -4 deliver it to the abyss: the rating rises, the carried
		// object is destroyed so == null holds, and the light goes out.
		Program.Run ("20 Vertical_1=1");
		Assert.True (Abyss ().getRatings () [0] > rating);
		Assert.True (floatsams [0] == null);
		Assert.False (Program.InnerLight (one).enabled);
	}

	[Fact]
	public void ABombKnocksOutOthersAndUsesUpTheFloatsam () {
		StartGame ();
		PlayerController one = Player (1), two = Player (2);
		Place (one, -6, 5);
		Place (two, -3, 5);
		Program.Run ("Bomb_1");
		Assert.Equal (States.IDLE, one.playerState);
		GameObject floatsam = WaitForFloatsams (1) [0];
		floatsam.transform.position = one.transform.position + Vector3.up;
		Program.Run ("");
		Program.Run ("Bomb_1");
		Assert.Equal (States.AWAIT_EXPLOSION, one.playerState);
		// Eighty steps after arming, the player is exploding, "boom" has played and player two, 3
		// units away, is knocked out.
		Program.Run ("80");
		Assert.Equal (States.EXPLODE, one.playerState);
		Assert.Contains ("boom", AudioSource.played);
		Assert.Equal (States.KNOCKED_OUT, two.playerState);
		Program.Run ("60");
		Assert.Equal (States.IDLE, one.playerState);
		Assert.True (floatsam == null);
	}

	[Fact]
	public void APlayerLeavingTheIslandDiesAndTheLastOneWins () {
		StartGame ();
		PlayerController one = Player (1);
		Place (one, 9.5f, 0);
		// Ten steps right from x = 9.5 reach about 11.3, off the island: player one is destroyed
		// and, with one player left, the join screen loads.
		Program.Run ("10 Horizontal_1=1");
		Assert.True (one == null);
		Assert.Equal ("JoinScreen", Engine.scene);
	}

	[Fact]
	public void WinnerAndAllDeadCountTheLivingPlayers () {
		// Uses the static settings alone: a winner needs exactly one living player, and no joined
		// players counts as all dead.
		var settings = new SettingsSingleton ();
		Assert.True (settings.areAllPlayersDead ());
		Assert.False (settings.isPlayerWinner ());
		settings.joinGame (1);
		Assert.False (settings.areAllPlayersDead ());
		Assert.True (settings.isPlayerWinner ());
		settings.joinGame (2);
		Assert.False (settings.isPlayerWinner ());
		settings.playerDied (2);
		Assert.True (settings.isPlayerWinner ());
		settings.playerDied (1);
		Assert.True (settings.areAllPlayersDead ());
		Assert.False (settings.isPlayerWinner ());
	}

	[Fact]
	public void RatingsFallAndStayBetweenZeroAndOne () {
		StartGame ();
		float rating = Abyss ().getRatings () [0];
		Program.Run ("50");
		// 50 steps of 0.02 s, one second of game time, lower the rating by 0.01 to 4 decimals;
		// RatingOne shows the same value.
		Assert.Equal (rating - 0.01, Abyss ().getRatings () [0], 4);
		Assert.Equal ("" + Abyss ().getRatings () [0], GameObject.Find ("RatingOne").GetComponent<Text> ().text);
		Abyss ().deliver (1, 5);
		Abyss ().deliver (2, -5);
		Program.Run ("");
		// Delivering 5 and -5 leaves the ratings clamped to 1 and 0.
		Assert.Equal (new float [] { 1, 0 }, Abyss ().getRatings ().Take (2));
	}

	[Fact]
	public void TheCameraFacesTheIslandWhileItMoves () {
		StartGame ();
		Transform camera = Object.FindObjectsOfType<CameraBehaviour> ().Single ().transform;
		Vector3 start = camera.position;
		Program.Run ("100");
		Vector3 toIsland = Vector3.Normalize (GameObject.FindGameObjectWithTag ("Island").transform.position - camera.position);
		// A dot above 0.99 puts the camera's forward within about 8 degrees of the direction to
		// the island.
		Assert.True (Vector3.Dot (camera.forward, toIsland) > 0.99f);
		Assert.True (Vector3.Magnitude (camera.position - start) > 1);
	}

	[Fact]
	public void TheFaceChangesOverTime () {
		StartGame ();
		Material face = Player (1).GetComponentInChildren<SkinnedMeshRenderer> ().materials [1];
		var offsets = new HashSet<Vector2> ();
		for (int i = 0; i < 30; i++) {
			Program.Run ("50");
			offsets.Add (face.GetTextureOffset ("_MainTex"));
		}
		// Thirty samples 50 steps apart must show at least two texture offsets on the face
		// material.
		Assert.True (offsets.Count > 1);
	}

	[Fact]
	public void PlayLoadsTheGameAndQuitEndsIt () {
		// Holding Play loads Game, and holding Quit makes Run return false.
		Assert.True (Program.Run ("Play"));
		Assert.Equal ("Game", Engine.scene);
		Program.Run ("");
		Assert.False (Program.Run ("Quit"));
	}
}
