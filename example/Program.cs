// The start: does the engine's part for the gameplay level on the stand-in, with the game's own
// components, and runs it at 60 frames a second until the game-over screen shows.
using System;
using UnityEngine;

/// <summary>
/// The gameplay level's objects: the bull runs along +z through a checkpoint and a person, onto a
/// hurdle. The HUD stands apart, around x = 100, seen by the HUD camera.
/// </summary>
public static class Level {
	/// <summary>
	/// Sets the parent before the position, so x, y and z are world coordinates, since the position
	/// setter subtracts the parent's position. A null or destroyed parent leaves the object at the
	/// root.
	/// </summary>
	public static GameObject Make(string name, string tag, float x, float y, float z, GameObject parent = null) {
		GameObject o = new GameObject(name) { tag = tag };
		if (parent)
			o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Name and tag are the same string, and x is offset by 100 into the HUD area, so pausebutton
	/// lands at (106, 4, 0). The Collider is what a ray from the HUD camera can hit.
	/// </summary>
	static GameObject Button(string tag, float x, float y, GameObject parent = null) {
		GameObject o = Make(tag, tag, 100 + x, y, 0, parent);
		o.AddComponent<Collider>();
		return o;
	}

	static TextMesh Text(string name, GameObject parent = null) {
		return Make(name, "Untagged", 100, 0, 0, parent).AddComponent<TextMesh>();
	}

	public static GameController Build() {
		// As the main menu leaves it: music on.
		PlayerPrefs.SetInt("MusicValue", 1);
		// Sits at x = 100, z = -10 and looks along +z, so it frames the HUD objects made around x
		// = 100.
		Camera hudcamera = Make("HUDCamera", "HUDCamera", 100, 0, -10).AddComponent<Camera>();
		new GameObject("Broadcaster").AddComponent<EventBroadcaster>();
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager sounds = sound.AddComponent<SoundManager>();
		sounds.hitsounds = new[] { new AudioClip { name = "hit1" }, new AudioClip { name = "hit2" } };
		sounds.gameover = new AudioClip { name = "gameover" };

		GameObject bull = Make("MainPlayer", "Player", 0, 0, 0);
		bull.AddComponent<Bear>();
		bull.AddComponent<BullCollisionScript>().blood = Make("Blood", "Untagged", 0, -50, 0);
		bull.AddComponent<Collider>();
		bull.AddComponent<Rigidbody>();
		bull.AddComponent<Animation>().Play("BullRun");
		// At speed 10 the bull moves along +z from z = 0 and overlaps this unit trigger once past
		// z = 4, about 0.4 seconds in. The Hurdle at z = 40 is not a trigger, so touching it sends
		// OnCollisionEnter instead.
		Make("CheckPoint", "CheckPoint", 0, 0, 5).AddComponent<Collider>().isTrigger = true;
		Make("Hurdle", "Hurdles", 0, 0, 40).AddComponent<Collider>();

		GameObject path = Make("PathWay", "Untagged", 0, 0, 0);
		Make("Node1", "Untagged", 0, 0, 12, path);
		Make("Node2", "Untagged", 0, 0, 7, path);
		GameObject person = Make("Person", "Humans", 0, 0, 20);
		person.AddComponent<Collider>();
		person.AddComponent<Animation>().Play("Move_Sprint450");
		Make("Spine", "Untagged", 0, 1, 20, person).AddComponent<Rigidbody>();
		person.AddComponent<KinematicBodiesHandler>();
		person.AddComponent<Way_Points>().path = path.AddComponent<PathWay>();

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		game.hudcamera = hudcamera;
		game.Bull = bull;
		game.scoretext = Text("Score");
		game.killtext = Text("Kills");
		game.highscore = Text("HighScore");
		game.leftbutton = Make("LeftButton", "Untagged", 94, -4, 0);
		game.rightbutton = Make("RightButton", "Untagged", 106, -4, 0);
		Button("pausebutton", 6, 4);
		game.pausedialogue = Make("PauseDialogue", "Untagged", 100, 0, 0);
		Button("resumebutton", 0, 1, game.pausedialogue);
		game.gameover = Make("GameOver", "Untagged", 100, 0, 0);
		game.gameovertextkill = Text("GameOverKills", game.gameover);
		game.gameoverscore = Text("GameOverScore", game.gameover);
		game.gameoverhighscore = Text("GameOverHighScore", game.gameover);
		game.newtag = Make("NewTag", "Untagged", 100, 3, 0, game.gameover);
		Button("restartbutton", -2, -2, game.gameover);
		Button("mainmenubutton", 2, -2, game.gameover);
		// Switched off only after their children are attached. The children then count as inactive
		// through activeInHierarchy, so Find, raycasts and updates skip the resume, restart and
		// main-menu buttons until a dialog is shown.
		game.pausedialogue.SetActive(false);
		game.gameover.SetActive(false);
		return game;
	}
}

public static class Program {
	public static int Main() {
		GameController game = Level.Build();
		// Runs at most 60 * 30 = 1800 frames of 1/60 s, which is 30 seconds of game time. It stops
		// after the first frame that leaves the game-over object active.
		for (int frame = 0; frame < 60 * 30 && !game.gameover.activeSelf; frame++)
			Engine.Frame(1 / 60f);
		if (!game.gameover.activeSelf) {
			Console.WriteLine("The run did not end.");
			return 1;
		}
		Bear bear = game.Bull.GetComponent<Bear>();
		// The final speed is speed plus speedincrement, the distance the bull moves per second.
		Console.WriteLine("Score: " + game.gameoverscore.text + ", kills: " + game.gameovertextkill.text + ", speed: " + (bear.speed + bear.speedincrement) + ", high score: " + game.gameoverhighscore.text);
		return 0;
	}
}
