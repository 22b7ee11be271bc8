// The engine's part: builds a scene as the Inspector would wire it, then plays frames from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static class Program
{
	/// <summary>
	/// Each Load replaces both objects, and the tests read them between calls to Play.
	/// </summary>
	public static GameObject player, enemy;
	public static ParticleSystem flash;
	/// <summary>
	/// Kept so that Play can set the drag. Load replaces it with the joystick of the new scene.
	/// </summary>
	static Joystick js;

	public static void Main (string[] args)
	{
		Load (args.Length > 0 ? args[0] : "skeleton");
		string line;
		// Reading stops when standard input ends or when a script calls Application.Quit, which
		// clears isPlaying.
		while (Application.isPlaying && (line = Console.ReadLine ()) != null)
			Play (line);
	}

	// The skeleton scene, or with "soldier" the soldier scene.
	public static void Load (string scene)
	{
		// Every new GameObject registers itself with Loop, so the old scene must be cleared first.
		// Otherwise its objects would go on getting frames beside the new ones.
		Loop.Clear ();
		player = new GameObject ("player");
		var rb = player.AddComponent<Rigidbody> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<rayct> ();
		var ej = player.AddComponent<enjoy> ();
		player.AddComponent<enmove> ();
		ej.rb = rb;
		ej.joystick = js = new GameObject ("joystick").AddComponent<Joystick> ();
		ej.moveSpeed = 4;
		flash = new GameObject ("flash").AddComponent<ParticleSystem> ();
		// Only the exact word "soldier" picks the soldier scene; any other word, "Soldier"
		// included, builds the skeleton.
		enemy = new GameObject (scene == "soldier" ? scene : "skeleton");
		var ani = enemy.AddComponent<Animator> ();
		// The soldier scene stops here, so its enemy has no NavMeshAgent, AudioSource or
		// CharacterController. The plain Collider makes the enemy something the player's ray can
		// hit.
		if (enemy.name == "soldier") {
			enemy.transform.position = Vector3.forward * 10;
			var ra = enemy.AddComponent<rigidatt> ();
			ra.sk = enemy.AddComponent<Rigidbody> ();
			enemy.AddComponent<Collider> ();
			ra.ani = ani;
			ra.enemy = rb;
			ra.ps = flash;
			return;
		}
		enemy.transform.position = Vector3.forward * 40;
		enemy.AddComponent<AudioSource> ();
		enemy.AddComponent<NavMeshAgent> ();
		var ea = enemy.AddComponent<enemyatt> ();
		// In the stub, CharacterController derives from Collider, so the skeleton can be hit by
		// Physics.Raycast.
		ea.cc = enemy.AddComponent<CharacterController> ();
		ea.ani = ani;
		ea.enemy = rb;
		ea.ps = flash;
		ea.look = player;
		ea.js = js;
		ea.shsound = new AudioClip { name = "shot" };
		ea.swordsound = new AudioClip { name = "sword" };
	}

	// One line: an optional frame count, the KeyCode names held and an optional joystick drag x,y.
	public static void Play (string line)
	{
		// For example, "60 UpArrow 0.6,0.8" gives 60 frames, keys [UpArrow] and a drag of (0.6,
		// 0.8).
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
		int frames;
		if (words.Count > 0 && int.TryParse (words[0], out frames))
			words.RemoveAt (0);
		else
			frames = 1;
		var keys = new List<KeyCode> ();
		float x = 0, y = 0;
		foreach (var w in words) {
			var xy = w.Split (',');
			// A word must match a KeyCode name exactly. A word that is neither a key nor an x,y
			// pair is reported and skipped, and if several pairs are given the last one wins.
			if (Enum.GetNames<KeyCode> ().Contains (w))
				keys.Add (Enum.Parse<KeyCode> (w));
			else if (xy.Length != 2 || !float.TryParse (xy[0], out x) || !float.TryParse (xy[1], out y))
				Console.WriteLine ("unknown: " + w);
		}
		// The drag is set once and held for all the frames of the line. A line with no pair resets
		// it to 0,0.
		js.Drag (x, y);
		// Stops early if a frame quits the application.
		for (int i = 0; i < frames && Application.isPlaying; i++)
			Loop.Frame (keys);
		Console.WriteLine ($"t={Time.time:F2} player {player.transform.position} {enemy.name} {enemy.transform.position} {enemy.GetComponent<Animator> ().state} flash {(flash.isPlaying ? "on" : "off")}");
	}
}
