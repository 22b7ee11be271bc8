/*
 * Drives the game the way the example does, by loading a scene and feeding Play lines, then checks
 * positions, Animator states, the flash and the console output. Load clears the engine's static
 * state before each test. All tests stay in one class because the state is static and must not be
 * touched by tests running side by side. Timing assertions rely on the stub's fixed 1/60 s frame.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Each test loads its scene and plays lines as the example does; the engine's state is static, so one class.
public class GameTests
{
	static Vector3 Player => Program.player.transform.position;
	static Vector3 Enemy => Program.enemy.transform.position;
	static string State => Program.enemy.GetComponent<Animator> ().state;

	/// <summary>
	/// Holds Enter for one frame, then plays one more frame with nothing held, so the scripts see
	/// both the press and the release.
	/// </summary>
	static void Shoot ()
	{
		Program.Play ("1 KeypadEnter");
		Program.Play ("");
	}

	[Fact]
	public void ArrowKeysPushThePlayerAndReleaseStopsIt ()
	{
		Program.Load ("skeleton");
		Program.Play ("60 UpArrow RightArrow");
		Assert.True (Player.x > 1 && Player.z > 1);
		var at = Player;
		Program.Play ("60");
		Assert.Equal (at, Player);
	}

	[Fact]
	public void JoystickMovesThePlayerSidewaysAtHalfSpeedAndRSpinsIt ()
	{
		Program.Load ("skeleton");
		Program.Play ("60 0.6,0.8");
		// The drag (0.6, 0.8) has length 1, so it is not normalised. After one second the player
		// has moved 0.6 × 2 = 1.2 on x and 0.8 × 4 = 3.2 on z.
		Assert.Equal (1.2, Player.x, 2);
		Assert.Equal (3.2, Player.z, 2);
		Program.Play ("1 R");
		// A single frame with R held turns the player by 20 degrees.
		Assert.Equal (20, Program.player.transform.eulerAngles.y);
	}

	[Fact]
	public void SkeletonChasesThenAttacksWithin19AndFreezesThePlayer ()
	{
		Program.Load ("skeleton");
		Program.Play ("300");
		Assert.Equal ("walk", State);
		Program.Play ("120");
		Assert.Equal ("attack", State);
		// The skeleton starts at z 40 and walks toward the player at the origin.
		Assert.InRange (Enemy.z, 18.9f, 19);
		Assert.False (Program.enemy.GetComponent<NavMeshAgent> ().enabled);
		var at = Player;
		var output = new System.IO.StringWriter ();
		// Console output is captured so that the sound lines written by PlayOneShot can be
		// counted.
		System.Console.SetOut (output);
		Program.Play ("60 UpArrow 0,1");
		Assert.Equal (at, Player);
		// The sword sound isn't restarted while it plays.
		Assert.Equal (2, output.ToString ().Split ("sword").Length);
	}

	[Fact]
	public void EnterKillsTheAimedSkeleton ()
	{
		Program.Load ("skeleton");
		Shoot ();
		Assert.True (Program.flash.isPlaying);
		Assert.Equal ("dead", State);
		Assert.False (Program.enemy.GetComponent<CharacterController> ().enabled);
		var at = Enemy;
		Program.Play ("60");
		Assert.Equal (at, Enemy);
	}

	[Fact]
	public void AShotThatAimsAtNothingKillsNothing ()
	{
		Program.Load ("skeleton");
		Program.Play ("1 R");
		Shoot ();
		Assert.True (Program.flash.isPlaying);
		Assert.Equal ("walk", State);
	}

	[Fact]
	public void NoShotWhileTheSkeletonAttacks ()
	{
		Program.Load ("skeleton");
		Program.Play ("420");
		Shoot ();
		Assert.False (Program.flash.isPlaying);
		Assert.Equal ("attack", State);
	}

	[Fact]
	public void CStopsTheSkeletonForGoodAndEscapeQuits ()
	{
		Program.Load ("skeleton");
		Program.Play ("1 C");
		Program.Play ("600");
		// The skeleton started at z 40, and ten seconds later it has still not reached the point
		// where it attacks.
		Assert.True (Enemy.z < 19);
		Assert.Equal ("walk", State);
		Program.Play ("1 Escape");
		Program.Play ("");
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void SoldierWalksUpToThePlayerAndEnterKillsIt ()
	{
		Program.Load ("soldier");
		Program.Play ("60 RightArrow");
		Assert.True (Player.x < -1);
		Program.Play ("300");
		Assert.Equal ("walk", State);
		Assert.InRange (Enemy.z, 2.9f, 3.01f);
		Shoot ();
		Assert.Equal ("dead", State);
		Program.Play ("60 UpArrow");
		Assert.True (Player.z < 0);
	}

	[Fact]
	public void TheFlashStopsASecondAfterAShot ()
	{
		Program.Load ("skeleton");
		Shoot ();
		// Shoot took two frames, so after 58 more, 60 frames or one second have passed and the
		// flash is still on. The next frame turns it off.
		Program.Play ("58");
		Assert.True (Program.flash.isPlaying);
		Program.Play ("1");
		Assert.False (Program.flash.isPlaying);
	}

	[Fact]
	public void UpButtonPushesThePlayerAndItsReleaseStopsIt ()
	{
		Program.Load ("skeleton");
		var sk = Program.enemy.GetComponent<enemyatt> ();
		sk.updir ();
		Program.Play ("60");
		Assert.True (Player.z > 0);
		sk.upres ();
		var at = Player;
		Program.Play ("60");
		Assert.Equal (at, Player);
	}

	[Fact]
	public void AttackCountCountsAndResets ()
	{
		Program.Load ("skeleton");
		// One frame first, so that every script's Start has run before the counter is used.
		Program.Play ("");
		var sk = Program.enemy.GetComponent<enemyatt> ();
		sk.attackcountplus ();
		sk.attackcountplus ();
		// attackcount is read through the type, so it is static and shared by every enemyatt.
		Assert.Equal (2, enemyatt.attackcount);
		Assert.True (sk.attackcountzero ());
		Assert.Equal (0, enemyatt.attackcount);
	}

	[Fact]
	public void HoldingTTeleportsTheSkeleton ()
	{
		Program.Load ("skeleton");
		Program.Play ("1 T");
		// A single frame with T held puts the skeleton at (-10, 0).
		Assert.Equal (-10, Enemy.x);
		Assert.Equal (0, Enemy.z);
	}
}
