// The engine's host part, on the stand-in in stubs/UnityEngine: builds the scenes "JoinScreen" and "Game" that the
// scripts load by name, feeds typed input as the players' controls, runs frames and prints the scene as text.
// Art is not made: materials and colours are placeholders with a name.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// The scene is printed after every input line, including the line whose frames quit the game,
	/// before Main returns; the loop also ends when standard input runs out.
	/// </summary>
	public static void Main () {
		Setup ();
		for (string line; (line = Console.ReadLine ()) != null; ) {
			bool running = Run (line);
			Console.WriteLine (Describe ());
			if (!running) { return; }
		}
	}

	/// <summary>
	/// Registers the scenes and loads the join screen
	/// </summary>
	public static void Setup () {
		Engine.scenes ["JoinScreen"] = JoinScreen;
		Engine.scenes ["Game"] = Game;
		// LoadScene only records the name, and Engine.Step builds the scene at the start of its
		// frame, so no object exists until the first Run.
		SceneManager.LoadScene ("JoinScreen");
	}

	/// <summary>
	/// Runs a line of input: an optional frame count (default 1), then the names held, each optionally =value (default 1).
	/// Returns false once the game quits.
	/// </summary>
	public static bool Run (string line) {
		List<string> words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
		int frames = 1;
		// TryParse leaves frames at 0 when the first word isn't a number, so frames is reset to 1.
		// For example, "Jump" runs 1 frame holding Jump=1, and "3 Horizontal=-0.5" runs 3 frames.
		// A leading "0" runs no frame but still prints the scene.
		if (words.Count > 0 && int.TryParse (words [0], out frames)) { words.RemoveAt (0); } else { frames = 1; }
		// ToDictionary throws on a name given twice, and float.Parse throws on a value that is not
		// a number. The invariant culture makes "0.5" parse the same on every machine.
		var held = words.Select (w => w.Split ('=')).ToDictionary (p => p [0], p => p.Length > 1 ? float.Parse (p [1], CultureInfo.InvariantCulture) : 1);
		for (int i = 0; i < frames; i++) {
			// Stops at the first frame that reports a quit and skips the rest of the count.
			if (!Engine.Step (held)) { return false; }
		}
		return true;
	}

	/// <summary>
	/// The scene as text: players, flotsam, the rating, the join infos shown and the sounds played since last time
	/// </summary>
	public static string Describe () {
		var lines = new List<string> { $"t={Time.time:0.00} {Engine.scene}" };
		// Players are sorted by playerNumber, so the output order does not depend on the order in
		// which they were created.
		foreach (PlayerController p in Object.FindObjectsOfType<PlayerController> ().OrderBy (p => p.playerNumber)) {
			lines.Add ($"Player {p.playerNumber} {p.transform.position} {p.playerState} light {(InnerLight (p).enabled ? "on" : "off")}");
		}
		foreach (GameObject f in GameObject.FindGameObjectsWithTag ("Floatsam")) { lines.Add ("Floatsam " + f.transform.position); }
		GameObject rating = GameObject.Find ("RatingOne");
		if (rating != null) { lines.Add ("RatingOne " + rating.GetComponent<Text> ().text); }
		foreach (JoinMenuStyler menu in Object.FindObjectsOfType<JoinMenuStyler> ()) {
			// Prints the 1-based numbers of the active join infos: if slots 0 and 2 are active,
			// the line is "Joined: 1 3".
			lines.Add ("Joined:" + string.Concat (Enumerable.Range (1, 4).Where (i => menu.playerJoinInfo [i - 1].activeSelf).Select (i => " " + i)));
		}
		if (AudioSource.played.Count > 0) { lines.Add ("Sounds: " + string.Join (" ", AudioSource.played)); }
		// Clearing the list after printing it means each description shows only the sounds played
		// since the previous one.
		AudioSource.played.Clear ();
		return string.Join (Environment.NewLine, lines);
	}

	public static Light InnerLight (PlayerController p) {
		// The path has to match the joint chain that Player builds, one child object per segment.
		return p.transform.FindChild ("Young_MicroBoy/Grp_Joints1/Jnt_Center/Jnt_Hips/InnerLight").GetComponent<Light> ();
	}

	static void JoinScreen () {
		UiEventHandler ui = Make ("EventSystem").AddComponent<UiEventHandler> ();
		GameObject[] joinInfos = Enumerable.Range (1, 4).Select (i => Make ("JoinInfo" + i)).ToArray ();
		// All four join infos start inactive, so the line reads "Joined:" with no numbers until
		// something activates them.
		Array.ForEach (joinInfos, info => info.SetActive (false));
		Make ("JoinMenu").AddComponent<JoinMenuStyler> ().playerJoinInfo = joinInfos;
		// A Button is clicked on the frame its object's name first becomes held, so typing "Play"
		// passes "Game" to replaceScene and typing "Quit" calls endGame.
		Make ("Play").AddComponent<Button> ().onClick = () => ui.replaceScene ("Game");
		Make ("Quit").AddComponent<Button> ().onClick = ui.endGame;
	}

	/// <summary>
	/// A 20 x 20 island with its top at y 0.5, the abyss in its middle and the death zone from 0.5 beyond its edges
	/// </summary>
	static void Game () {
		GameObject prefabs = Make ("Prefabs");
		// The templates parented under this inactive holder are not activeInHierarchy, and
		// Engine.Live filters on that.
		prefabs.SetActive (false);
		GameObject island = Make ("Island", "Island", new Vector3 (0, -0.5f, 0));
		island.layer = LayerMask.NameToLayer ("Floor");
		// The island's centre is at y -0.5 and its box is 2 high, so its top is at -0.5 + 1 = 0.5.
		Box (island, new Vector3 (), new Vector3 (20, 2, 20));
		island.AddComponent<Renderer> ();
		FloatsamManager floatsams = island.AddComponent<FloatsamManager> ();
		floatsams.floatsamObject = Floatsam ("Crate", prefabs);
		floatsams.floatsamObject2 = Floatsam ("Barrel", prefabs);
		GameObject abyss = Make ("Abyss", "Abyss", new Vector3 (0, 1.5f, 0));
		abyss.AddComponent<AbyssBehaviour> ();
		// With its centre at y 1.5 and a height of 2, the abyss box spans y 0.5 to 2.5 and sits on
		// the island's top.
		Box (abyss, new Vector3 (), new Vector3 (2, 2, 2));
		foreach (int side in new [] { -1, 1 }) {
			// Each zone's centre lies 20.5 from the origin and the zone is 20 wide, so its inner
			// edge is at 10.5, 0.5 past the island's edge at 10. The 61-unit length also covers
			// the corners, out to ±30.5.
			Box (Make ("DeathZone", "DeathZone", new Vector3 (side * 20.5f, 2, 0)), new Vector3 (), new Vector3 (20, 2, 61));
			Box (Make ("DeathZone", "DeathZone", new Vector3 (0, 2, side * 20.5f)), new Vector3 (), new Vector3 (61, 2, 20));
		}
		Make ("Main Camera", "MainCamera", new Vector3 (0, 10, -20)).AddComponent<CameraBehaviour> ();
		Soundmanager sounds = Make ("Soundmanager").AddComponent<Soundmanager> ();
		// The child objects' names are what AudioSource.played records, so the printed sounds read
		// "tsching" and "boom".
		sounds.tschingsound = Make ("tsching", parent: sounds.gameObject).AddComponent<AudioSource> ();
		sounds.boomsound = Make ("boom", parent: sounds.gameObject).AddComponent<AudioSource> ();
		Make ("RatingOne").AddComponent<Text> ();
		Make ("GUI").AddComponent<GUI> ();
		Make ("GameSession").AddComponent<GameSessionManager> ().player = Player (prefabs);
	}

	static GameObject Floatsam (string name, GameObject prefabs) {
		GameObject floatsam = Make (name, "Floatsam", parent: prefabs);
		Box (floatsam, new Vector3 (), new Vector3 (1, 1, 1));
		floatsam.AddComponent<FloatsamBehaviour> ();
		return floatsam;
	}

	static GameObject Player (GameObject prefabs) {
		GameObject player = Make ("Player", "Player", parent: prefabs);
		// A centre of y 1 with a height of 2 makes the box span from the player's origin at its
		// feet up to y 2.
		Box (player, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1));
		player.AddComponent<PlayerController> ();
		AnimationManager animation = player.AddComponent<AnimationManager> ();
		animation.animator = player.AddComponent<Animator> ();
		GameObject boy = Make ("Young_MicroBoy", parent: player);
		animation.rendi = boy.AddComponent<SkinnedMeshRenderer> ();
		animation.rendi.materials = new [] { new Material ("Color"), new Material ("Face") };
		boy.AddComponent<FaceSwap> ();
		GameObject joint = boy;
		// Creates one nested child for each path segment and ends at InnerLight, which is the
		// object InnerLight() looks up.
		foreach (string name in "Grp_Joints1/Jnt_Center/Jnt_Hips/InnerLight".Split ('/')) { joint = Make (name, parent: joint); }
		animation.playerLight = joint.AddComponent<Light> ();
		animation.playerColorMaterials = Enumerable.Range (1, 4).Select (i => new Material ("Player" + i)).ToArray ();
		// There are four colours, matching the four player materials, one per player index.
		animation.playerColor = new [] { new Color (1, 0, 0), new Color (0, 0, 1), new Color (0, 1, 0), new Color (1, 1, 0) };
		GameObject bomb = Make ("Bomb", position: new Vector3 (0, 1, 0), parent: player);
		SphereCollider blast = bomb.AddComponent<SphereCollider> ();
		blast.isTrigger = true;
		// Because the sphere is a trigger, overlaps send OnTriggerEnter. Collide also skips pairs
		// that share a root, so the blast never reaches its own player's box.
		blast.radius = 3;
		bomb.AddComponent<BombBehaviour> ();
		return player;
	}

	static GameObject Make (string name, string tag = "Untagged", Vector3 position = new Vector3 (), GameObject parent = null) {
		var g = new GameObject (name) { tag = tag };
		// A null parent makes the object a root, and the position set next is then relative to the
		// world instead of to a parent.
		g.transform.SetParent (parent?.transform);
		g.transform.localPosition = position;
		return g;
	}

	static void Box (GameObject g, Vector3 center, Vector3 size) {
		// Box sizes are full extents, and the centre is local to the object, so a size of 20
		// reaches 10 on either side.
		BoxCollider box = g.AddComponent<BoxCollider> ();
		box.center = center;
		box.size = size;
	}
}
