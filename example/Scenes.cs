// The host's part of the engine: builds scenes 0 to 3 from the game's scripts, holding what they
// look up by name, tag and child index. Art is blank placeholder textures; each sound is an
// AudioSource named in its printed line.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Level 0 builds the menu and level 1 the game; any other number builds nothing, so the scene
	/// that Engine.Load just cleared stays empty.
	/// </summary>
	public static void Build (int level) {
		if (level == 0) Menu ();
		if (level == 1) Level ();
	}

	static void Menu () {
		new GameObject ("AdMobUIManager").AddComponent<AdMobUIManager> ();
		UIController menu = new GameObject ("UI").AddComponent<UIController> ();
		// Engine.Draw ends each GUI line with its style's name, so these names show in the screen
		// lines.
		menu.titleStyle = Style ("title");
		menu.startStyle = Style ("start");
		menu.exitStyle = Style ("exit");
	}

	static void Level () {
		new GameObject ("AdMobUIManager").AddComponent<AdMobUIManager> ();
		// The CharacterController is the only collider on the hero itself, so
		// GetComponent<Collider> on the hero returns it; the fight trigger sits on a child.
		GameObject hero = Make ("fighter char", "Player", 0, 0, 0, null);
		hero.AddComponent<Animator> ();
		CharacterController heroBody = Body<CharacterController> (hero, false, 2);
		hero.AddComponent<Rigidbody> ();
		Body<Collider> (Make ("fightCollider", "fightCollider", 0, 0, 1, hero.transform), true, 2);
		// The hero is already in the scene, so AddComponent sends Awake and OnEnable before these
		// fields are set; Start runs in the next Engine.Step and sees them.
		JoystickEvent control = hero.AddComponent<JoystickEvent> ();
		control.jumpSpeed = 8;
		control.gravity = 20;
		control.stepSound = Sound (hero, "step");
		control.jumpSound = Sound (hero, "jump");
		control.dieSound = Sound (hero, "die");
		control.hitSound = Sound (hero, "hit");
		control.bloodGreen = new GameObject ("bloodGreen").AddComponent<GUITexture> ();
		control.bloodGreen.pixelInset = new Rect (0, 0, 150, 21);

		// Camera.main looks for this tag, and Engine.Step casts the mouse ray from this camera.
		GameObject view = Make ("Main Camera", "MainCamera", 0, 5, -10, null);
		view.AddComponent<Camera> ();
		SmoothFollow follow = view.AddComponent<SmoothFollow> ();
		follow.target = hero.transform;
		follow.targetHeight = 1;
		follow.turnFromInput = 30;

		Texture2D red = new Texture2D (200, 20) { name = "blood_red" };
		Texture2D black = new Texture2D (200, 20) { name = "blood_black" };
		// The other zombies make two rows of ten, four apart: i = 1 stands at (-14, 1, 15) and i =
		// 10 at (-18, 1, 20).
		for (int i = 0; i < 20; i++) {
			// The first is within 3 units of the hero; all fall to the ground.
			GameObject zombie = i == 0 ? Make ("zombie_regular", "zombie", 2, 0.5f, 1.5f, null)
				: Make ("zombie_regular", "zombie", -18 + i % 10 * 4, 1, 15 + i / 10 * 5, null);
			Body<CharacterController> (zombie, false, 2);
			// Child order follows creation: zombie model is 0, placeholder 1 and attackCollider 2,
			// as GetChild counts them.
			Make ("zombie model", null, 0, 0, 0, zombie.transform).AddComponent<Animation> ();
			Make ("placeholder", null, 0, 0, 0, zombie.transform);
			Body<Collider> (Make ("attackCollider", "attackCollider", 0, 0, 0.8f, zombie.transform), true, 2);
			enemyController enemy = zombie.AddComponent<enemyController> ();
			enemy.zombieAttack = Sound (zombie, "zombie attack");
			enemy.zombieMove = Sound (zombie, "zombie move");
			enemy.zombieDie = Sound (zombie, "zombie die");
			enemy.blood_red = red;
			enemy.blood_black = black;
		}

		GameObject chest = Make ("chest", null, -4, 0, 0, null);
		chest.AddComponent<Animation> ();
		Body<Collider> (chest, true, 1);
		GameObject money = Make ("money", null, 0, 1, 0, chest.transform);
		money.AddComponent<Renderer> ();
		MoneyController coin = money.AddComponent<MoneyController> ();
		// Its Awake and OnEnable have already run, so disabling it sends OnDisable, and it gets no
		// Start or Update until it is enabled.
		coin.enabled = false;
		coin.soundKaiXiang = Sound (money, "coin");
		Make ("chest_large_gold", null, 0, 0, 0, chest.transform).AddComponent<Renderer> ();
		chest.AddComponent<GemsController> ();

		// The prefab stays out of Engine.objects, so it gets no messages, collisions or lookups by
		// name or tag, and its components wake only in the clones Instantiate makes.
		GameObject bullet = GameObject.Prefab ("LaserSphere");
		bullet.tag = "LaserSphere";
		bullet.AddComponent<Rigidbody> ();
		Collider shell = bullet.AddComponent<Collider> ();
		shell.isTrigger = true;
		shell.size = new Vector3 (0.5f, 0.5f, 0.5f);
		// Its children sit one unit up, on the axis of this 270 degree turn, so the turn leaves
		// them in place.
		GameObject box = Make ("laserBox", "laserBox", 12, 0, 0, null);
		box.transform.eulerAngles = new Vector3 (0, 270, 0);
		Body<Collider> (box, false, 2);
		Make ("laserSpherePos", null, 0, 1, 0, box.transform);
		GameObject laser = Make ("Laser", null, 0, 1, 0, box.transform);
		laser.AddComponent<PreFrameRaycast> ();
		laser.AddComponent<pointerCtrl> ();
		box.AddComponent<LaserBoxController> ().goBullet = bullet;
		box.AddComponent<PlayRotation> ().speed = 30;

		Body<Collider> (Make ("HealthUp", "HealthUp", 0, 0, -4, null), true, 2);
		// The NPC stands between the laser box and the hero's start.
		GameObject npc = Make ("NPC", null, 6, 0, 0, null);
		Body<Collider> (npc, false, 2);
		NPC bar = npc.AddComponent<NPC> ();
		bar.blood_red = red;
		bar.blood_black = black;

		GameObject hud = new GameObject ("HUD");
		AdsController ads = hud.AddComponent<AdsController> ();
		ads.scores = new GameObject ("scores").AddComponent<GUIText> ();
		ads.winSound = Sound (hud, "win");
		ads.restartStyle = Style ("restart");
		ads.returnStyle = Style ("return");
		ads.exitStyle = Style ("exit");

		// These are GUI pixels from the top left of the 800 by 480 screen: a press within 80
		// pixels of (100, 380) grabs the stick, and tap 620 420 hits btnFight.
		EasyJoystick stick = new GameObject ("Move_Turn_Joystick").AddComponent<EasyJoystick> ();
		stick.center = new Vector2 (100, 380);
		stick.target = heroBody;
		Button ("btnUp", new Rect (690, 370, 100, 100));
		Button ("btnFight", new Rect (570, 370, 100, 100));
		Button ("btnPause", new Rect (710, 10, 80, 40));
	}

	/// <summary>
	/// The parent is set first, so x, y and z are offsets from it; a null tag keeps Untagged.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, float z, Transform parent) {
		GameObject g = new GameObject (name);
		if (tag != null) g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	// A box one unit wide and deep, standing on the object's feet.
	static T Body<T> (GameObject g, bool trigger, float height) where T : Collider, new () {
		T body = g.AddComponent<T> ();
		body.isTrigger = trigger;
		// For example, a height of 2 gives center (0, 1, 0) and size (1, 2, 1), spanning y 0 to 2.
		body.center = new Vector3 (0, height / 2, 0);
		body.size = new Vector3 (1, height, 1);
		return body;
	}

	static AudioSource Sound (GameObject g, string clip) {
		AudioSource sound = g.AddComponent<AudioSource> ();
		sound.clip = clip;
		return sound;
	}

	static GUIStyle Style (string name) {
		return new GUIStyle { name = name };
	}

	static void Button (string name, Rect rect) {
		new GameObject (name).AddComponent<EasyButton> ().rect = rect;
	}
}
