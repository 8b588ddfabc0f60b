/*
 * Drives each scene through Host.Start and text commands (tap, down, move, up, wait, hold,
 * release, show), then checks what the player would see: Engine.screen items,
 * Application.loadedLevel, objects looked up by name, and everything written to the console. Tests
 * also set static fields such as enemyController.scores directly to reach a state quickly. Console
 * output and these statics are shared by the whole process, so the assembly attribute makes the
 * tests run one after another.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test for each thing the game does, through the scenes that example/ builds, then the rules
// those rest on. Output and logs are read as the player would see them.
public class GameTests {
	/// <summary>
	/// Holds both standard output and error text, so assertions can search for any sound, animation
	/// or ad line written after the constructor ran.
	/// </summary>
	StringWriter said = new StringWriter ();

	public GameTests () {
		Console.SetOut (said);
		Console.SetError (said);
	}

	/// <summary>
	/// Commands run in the given order, so a "down" must come before the "up" that ends it.
	/// </summary>
	static void Play (params string[] commands) {
		foreach (string command in commands) Host.Command (command);
	}

	static GameObject Hero { get { return GameObject.Find ("fighter char"); } }
	/// <summary>
	/// Reads the hero's health as the pixel width of the green bar, so 150 and 145 below are widths
	/// and not hit points.
	/// </summary>
	static float Bar { get { return GameObject.Find ("bloodGreen").GetComponent<GUITexture> ().pixelInset.width; } }
	static GameObject FirstZombie { get { return GameObject.Find ("zombie_regular"); } }

	[Fact]
	public void StartMenuStartsTheLevelAndExitQuits () {
		Host.Start (0);
		Play ("show");
		// Each item lists kind, position, size and text; the taps below at 400,210 and 400,270
		// fall inside the start and exit buttons.
		Assert.Equal (new [] { "label 275,120 250x60 title", "button 300,180 200x60 start", "button 300,240 200x60 exit" }, Engine.screen);
		Assert.Contains ("ad: small banner requested", said.ToString ());
		Play ("tap 400 210");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Contains ("ad: full-screen ad requested", said.ToString ());
		// Starts the menu scene again because the tap above has already loaded level 1.
		Host.Start (0);
		Play ("tap 400 270");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void FullScoreWithNoZombieLeftWins () {
		Host.Start (1);
		Play ("show");
		Assert.Contains ("text 0/200", Engine.screen);
		Assert.Contains ("ad: second small banner requested", said.ToString ());
		// Setting the full score alone must not win while zombies remain, which is why the win
		// sound is checked as missing after half a second.
		enemyController.scores = 200;
		Play ("wait 0.5");
		Assert.DoesNotContain ("sound win", said.ToString ());
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag ("zombie")) UnityEngine.Object.Destroy (zombie);
		Play ("wait 1");
		Assert.Contains ("text 200/200", Engine.screen);
		Assert.Contains ("sound win plays", said.ToString ());
		Assert.Equal (1, Application.loadedLevel);
		// The win sound and the score line appear first, and level 2 loads only after a further
		// delay of about a second.
		Play ("wait 1.1");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void PauseMenuRestartsReturnsAndExits () {
		Host.Start (1);
		Play ("tap 750 30", "wait 1");
		Assert.Contains ("button 300,180 200x60 restart", Engine.screen);
		Assert.Contains ("ad: full-screen ad requested", said.ToString ());
		// After a second of pause the bar is still full at 150, but a second of play after
		// resuming brings it to 145, so zombie damage stops while the game is paused.
		Assert.Equal (150, Bar);
		Play ("tap 400 270", "wait 1");
		Assert.DoesNotContain ("button 300,180 200x60 restart", Engine.screen);
		Assert.Equal (145, Bar);
		Play ("tap 750 30", "tap 400 210");
		Assert.Equal (0, Application.loadedLevel);
		// Pressing start from the menu loses 5 in one second again, so the level starts unpaused.
		Play ("tap 400 210", "wait 1");
		Assert.Equal (145, Bar);
		Host.Start (1);
		Play ("tap 750 30", "tap 400 330");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void HeroWalksJumpsAndFights () {
		Host.Start (1);
		UnityEngine.Object.Destroy (FirstZombie);
		Play ("down 100 330", "wait 1");
		// Precision 1 rounds to one decimal place, so any z from 1.85 to 1.95 passes.
		Assert.Equal (1.9f, Hero.transform.position.z, 1);
		Assert.True (Hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Move"));
		Assert.Contains ("sound step plays", said.ToString ());
		Play ("move 160 380", "wait 1", "up");
		Assert.InRange (Hero.transform.eulerAngles.y, 65, 75);
		Assert.True (Hero.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Idle"));
		// The hero is in the air while the key is held for 0.2 s and back on the ground after
		// another second.
		Play ("hold space", "wait 0.2", "release space");
		Assert.True (Hero.transform.position.y > 1);
		Play ("wait 1");
		Assert.Equal (0, Hero.transform.position.y);
		Play ("down 740 420", "wait 0.2", "up");
		Assert.True (Hero.transform.position.y > 1);
		Play ("down 620 420");
		Assert.NotNull (GameObject.Find ("fightCollider"));
		Assert.Contains ("sound hit plays", said.ToString ());
		// The flag is set by hand so the following "up" can be seen to clear it along with the
		// fight collider.
		enemyController.isHit = true;
		Play ("up");
		Assert.Null (GameObject.Find ("fightCollider"));
		Assert.False (enemyController.isHit);
	}

	[Fact]
	public void ZombieAttackHealthUpAndLaserTakeTheHerosHealth () {
		Host.Start (1);
		Play ("wait 1");
		Assert.Equal (145, Bar);
		Hero.transform.position = new Vector3 (0, 0, -4);
		Play ("wait 0.1");
		// Moving to z = -4 refills the bar from 145 to 150 within 0.1 s, and at (12, 0, 8) the
		// laser empties it within 3 s.
		Assert.Equal (150, Bar);
		Hero.transform.position = new Vector3 (12, 0, 8);
		Play ("wait 3");
		Assert.Equal (0, Bar);
		Assert.Contains ("sound die plays", said.ToString ());
		Play ("wait 1.3");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void ZombieChasesAttacksAndDiesAfterTenHits () {
		Host.Start (1);
		enemyController zombie = FirstZombie.GetComponent<enemyController> ();
		Play ("wait 1");
		Assert.Contains ("sound zombie move plays", said.ToString ());
		Assert.Contains ("zombie model animation walk1", said.ToString ());
		Assert.Contains ("sound zombie attack plays", said.ToString ());
		Assert.Equal (2, Engine.screen.FindAll (item => item.EndsWith (" blood_red")).Count);
		// Ten punches add 10 to the score and take health from 10 to 0.
		for (int i = 0; i < 10; i++) Play ("down 620 420", "up");
		Assert.Equal (10, enemyController.scores);
		Assert.Equal (0, zombie.health);
		Assert.Contains ("zombie model animation hit", said.ToString ());
		// An eleventh punch on the dead zombie adds nothing, so the score stays at 10.
		Play ("down 620 420", "up");
		Assert.Equal (10, enemyController.scores);
		Assert.Contains ("zombie model animation die", said.ToString ());
		Play ("wait 1.6");
		// Uses == instead of Assert.Null because a destroyed object compares equal to null only
		// through that operator.
		Assert.True (zombie == null);
		Assert.Contains ("zombie model animation idle", said.ToString ());
	}

	[Fact]
	public void ChestScoresOnceAndItsCoinRisesAndGoes () {
		Host.Start (1);
		// Waits 2.1 s before stepping to the chest, then steps away and back to check that a
		// second touch scores nothing.
		Play ("wait 2.1");
		Hero.transform.position = new Vector3 (-4, 0, 0);
		Play ("wait 0.1");
		Assert.Contains ("chest animation open", said.ToString ());
		Assert.Equal (100, GemsController.scores);
		Assert.Contains ("sound coin plays", said.ToString ());
		GameObject coin = GameObject.Find ("money");
		Assert.True (coin.renderer.enabled);
		Assert.True (coin.transform.position.y > 1);
		Hero.transform.position = Vector3.zero;
		Play ("wait 0.1");
		Hero.transform.position = new Vector3 (-4, 0, 0);
		Play ("wait 1");
		Assert.Equal (100, GemsController.scores);
		Assert.False (GameObject.Find ("chest_large_gold").renderer.enabled);
		Play ("wait 1");
		// The coin is gone about two seconds after the chest opened, and the hidden chest gives no
		// more score when touched.
		Assert.True (coin == null);
		Hero.transform.position = Vector3.zero;
		Play ("wait 0.1");
		Hero.transform.position = new Vector3 (-4, 0, 0);
		Play ("wait 0.1");
		Assert.Equal (100, GemsController.scores);
	}

	[Fact]
	public void LaserBoxFiresAtTheHeroItPointsAtAndGoesOnTouch () {
		Host.Start (1);
		Play ("show");
		pointerCtrl laser = GameObject.Find ("Laser").GetComponent<pointerCtrl> ();
		Assert.Equal ("NPC", laser.objName);
		Hero.transform.position = new Vector3 (12, 0, 8);
		Play ("wait 2.9");
		// The laser's target name changes from "NPC" to the hero only once the hero stands at (12,
		// 0, 8).
		Assert.Equal ("fighter char", laser.objName);
		GameObject bullet = GameObject.Find ("LaserSphere(Clone)");
		Assert.NotNull (bullet);
		Hero.transform.position = Vector3.zero;
		Play ("wait 2");
		Assert.True (bullet == null);
		Assert.Equal (1, Application.loadedLevel);
		// Precision 0 rounds the angle, so 57.6 passes for any value that rounds to 58.
		Assert.Equal (57.6f, GameObject.Find ("laserBox").transform.eulerAngles.y, 0);
		Hero.transform.position = new Vector3 (12, 0, 0);
		Play ("wait 0.1");
		Assert.Null (GameObject.Find ("laserBox"));
	}

	[Fact]
	public void NpcBarShrinksWithScoresAndAnswersTheMouse () {
		Host.Start (1);
		Play ("show");
		enemyController.scores = 3;
		Play ("show");
		// With scores at 3 the red bar is 110 pixels wide.
		Assert.Contains (Engine.screen, item => item.EndsWith (" 110x15 blood_red"));
		Vector3 npc = Camera.main.WorldToScreenPoint (new Vector3 (6, 1, 0));
		// Turns the NPC's world position into screen coordinates, flipping y because commands
		// count from the top of the screen.
		string at = (int)npc.x + " " + (int)(Screen.height - npc.y);
		Play ("move " + at, "down " + at, "up", "move 400 10");
		// These are the console lines for mouse enter, over, drag, up and exit, in the order the
		// commands above trigger them.
		foreach (string line in new [] { "鼠标进入该对象区域时", "鼠标停留在该对象区域时", "鼠标拖动该模型区域时", "鼠标抬起时", "鼠标离开该模型区域时" }) {
			Assert.Contains (line, said.ToString ());
		}
	}

	[Fact]
	public void CameraFollowsBehindAndTurnsWithTheJoystick () {
		Host.Start (1);
		Play ("wait 1");
		Transform view = Camera.main.transform;
		Assert.Equal (0, view.eulerAngles.y, 1);
		Play ("down 160 380", "wait 0.5", "up");
		Assert.InRange (view.eulerAngles.y, 10, 90);
		Vector3 behind = Hero.transform.position - view.position;
		// The camera ends 10 units behind the hero on the ground plane and 5 units up.
		Assert.Equal (10, new Vector2 (behind.x, behind.z).magnitude, 1);
		Assert.Equal (5, view.position.y, 1);
	}

	[Fact]
	public void HeroTurnsOnlyToAZombieWithinFiveUnits () {
		Host.Start (1);
		FirstZombie.transform.position = new Vector3 (-6, 0, 0);
		Play ("wait 1");
		// At (-6, 0, 0) the zombie is out of range and the hero keeps facing 0 degrees; at (-3.5,
		// 0, -2) it is about 4.03 away and the hero turns to about 240.
		Assert.Equal (0, Hero.transform.eulerAngles.y, 1);
		FirstZombie.transform.position = new Vector3 (-3.5f, 0, -2);
		Play ("wait 2.5");
		Assert.Equal (240.3f, Hero.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void CollisionsRemoveTheHeroAndAZombie () {
		Host.Start (1);
		Play ("show");
		GameObject zombie = FirstZombie;
		GameObject fist = new GameObject ("fist") { tag = "fightCollider" };
		// The collider is centred one unit above the zombie's position so that it overlaps the
		// zombie's body.
		fist.AddComponent<Collider> ().center = zombie.transform.position + new Vector3 (0, 1, 0);
		Play ("show");
		Assert.True (zombie == null);
		Assert.Equal (20, enemyController.scores);
		GameObject ball = new GameObject ("ball") { tag = "LaserSphere" };
		// A ball tagged LaserSphere at (0, 1, 0) removes the hero and loads level 3.
		ball.AddComponent<Collider> ().center = new Vector3 (0, 1, 0);
		Play ("show");
		Assert.Null (Hero);
		Assert.Equal (3, Application.loadedLevel);
	}
}
