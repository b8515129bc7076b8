// The example host's scenes, laid out as the game's scenes hold them: 0 the main menu, 1 the older
// level (GameController), 2 the mission (GameControllerNew). Textures, clips and sounds are named
// placeholders.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Host.LoadScene calls Build at the end of a frame, after every object of the old scene has been
/// killed and the pending invokes, coroutines and destroys cleared, so each call lays out a
/// complete scene from nothing.
/// </summary>
public static class Scenes
{
	public static void Build(int scene)
	{
		// The old panels are already destroyed and would test false in Report, but clearing keeps
		// the list to this scene's objects only.
		Game.ui.Clear();
		// Any number but 0 builds a level, so 3 or higher gets the mission controller, as scene 2
		// does.
		if (scene == 0) {
			Menu();
		} else {
			Level(scene);
		}
	}

	static void Menu()
	{
		var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.mainMenuPanel = Ui("MainMenuPanel", true);
		menu.QuitDialoguePanel = Ui("QuitDialoguePanel", false);
		menu.optionsPanel = Ui("OptionsPanel", false);
		menu.helpScreen = Tex("helpScreen");
	}

	static void Level(int scene)
	{
		// FireButton and the scene controller are given this same skin object, so a change one of
		// them makes to a style is seen by the other.
		var skin = new GUISkin { customStyles = Enumerable.Range(0, 5).Select(i => new GUIStyle()).ToArray() };
		// The scene controller comes first, so that its buttons take a click before FireButton's.
		var controller = new GameObject("GameController");
		var joystick = Ui("Joystick", true);
		var touchPad = Ui("TouchPad", true);
		var fireButton = Ui("FireButton", true);
		var level = Make("Level");

		// EnemyAI finds its target by the Player tag, and FindGameObjectWithTag returns the first
		// active match, so this must stay the only object tagged Player.
		var soldier = Make("PlayerSolider", tag: "Player");
		// Colliders here are spheres of radius 0.5 around this centre, so the player's body is hit
		// from y 0.57 to 1.57. The aim command also turns the camera to the centre, to (0, 1.07,
		// 0) while the soldier stands at the origin.
		soldier.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1.07f, 0f);
		soldier.AddComponent<Animation>();
		var idle = soldier.AddComponent<PlayIdleJS>();
		idle.idleAnim = Clip("Idle");
		idle.crouchAnim = Clip("Crouch");
		soldier.AddComponent<PlayerHealthGreen>();
		// The camera is a child, so its position follows the soldier but its rotation does not. It
		// is tagged MainCamera, so Camera.main finds it.
		var camera = Make("Main Camera", new Vector3(0f, 1.8f, 0f), soldier, "MainCamera");
		camera.AddComponent<Camera>();
		Make("GunPoint", new Vector3(0.3f, 1.5f, 0.5f), soldier);
		Make("Third Person Control (Green)");
		Make("PointerDown");
		// The four spawn points are root objects, so they stay put when the soldier moves.
		var spawn = Make("PlayerPosition").AddComponent<PlayerPosition>();
		spawn.MyPlayer = soldier;
		spawn.player_position = new[] { new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(-2f, 0f, 0f), new Vector3(0f, 0f, -2f) }
			.Select(p => Make("SpawnPoint", p).transform).ToArray();

		var fire = fireButton.AddComponent<FireButton>();
		fire.ThirdPerson = soldier;
		fire.player = soldier;
		fire.mainCamera = camera;
		fire.myGUISkin = skin;
		fire.FireTexture = Tex("FireTexture");
		fire.FireNot = Tex("FireNot");
		fire.crouchBtnTex = Tex("crouchBtnTex");
		fire.shootFrontPlayerAnim = Clip("Shoot");
		fire.FireSound = Sound("FireSound");
		fire.metalSound = Sound("metalSound");
		fire.EnemySound = Sound("EnemySound");
		fire.EnemyHeadShotSound = Sound("EnemyHeadShotSound");
		// Prefabs are kept out of the scene list, so they get no Start, Update or collisions until
		// Instantiate copies them in.
		fire.prefebBlood = Prefab("Blood");
		fire.prefebDirt = Prefab("Dirt");
		fire.prefebMetal = Prefab("Metal");
		fire.prefebConcrete = Prefab("Concrete");
		fire.AirFighterDestroy = Prefab("Explosion");
		fire.dyingEnemyPrefab = Prefab("DyingEnemy", typeof(Animation));
		fire.headShotLabel = Ui("HeadShotLabel", false);
		// The muzzle flash sits 0.1 further forward than GunPoint and starts inactive.
		fire.muzzelFlash = Make("MuzzleFlash", new Vector3(0.3f, 1.5f, 0.6f), soldier);
		fire.muzzelFlash.SetActive(false);

		// EnemyAI sets the velocity of a copy's Rigidbody, so the copy needs one. As a trigger of
		// radius 0.1 the bullet is left out of raycasts, and Physics.Step sends it OnTriggerEnter
		// once its centre comes within 0.6 of the player's chest centre.
		var bullet = Prefab("EnemyBullet", typeof(Rigidbody), typeof(MGE_destroyThisTimed), typeof(Collider));
		bullet.GetComponent<MGE_destroyThisTimed>().blood = Prefab("BloodScreen");
		bullet.GetComponent<Collider>().isTrigger = true;
		bullet.GetComponent<Collider>().radius = 0.1f;
		Rifle("Marine_Troop_rifle_Static", new Vector3(0f, 1f, 25f), level, bullet).AddComponent<PatrolAndAIswitch>().isStaticEnemy = true;
		var walker = Rifle("Marine_Troop_rifle_Patrol", new Vector3(-20f, 1f, 25f), level, bullet);
		// The walker starts on its first waypoint, so its first Update already switches to the
		// second. At speed 2 and 1/60 s a frame, each 40-unit leg takes 1200 frames at timeScale
		// 1.
		walker.AddComponent<EnemyPatrolAI>().waypoints = new[] { Make("Waypoint", new Vector3(-20f, 1f, 25f)).transform, Make("Waypoint", new Vector3(20f, 1f, 25f)).transform };
		var patrol = walker.AddComponent<PatrolAndAIswitch>();
		patrol.isPatrollingEnemy = true;
		patrol.tagetRootObject = soldier;
		var pistol = Make("Pistol_Enemy", new Vector3(6f, 1f, 20f), level, "PistolEnemy");
		pistol.AddComponent<CapsuleCollider>();
		pistol.AddComponent<Animation>();
		pistol.AddComponent<Rigidbody>();

		var aircraft = Make("AirFighter", new Vector3(-10f, 8f, 30f), level);
		// The collider of radius 2 is on the tagged child, so a ray reports the child and not the
		// AirFighter root that carries AirFighterDamage.
		Make("AirFighterBody", new Vector3(-10f, 8f, 30f), aircraft, "AirFighter").AddComponent<Collider>().radius = 2f;
		aircraft.AddComponent<AirFighterDamage>().ParticleEffect = Make("Smoke", new Vector3(-10f, 8f, 30f), aircraft);
		aircraft.GetComponent<AirFighterDamage>().ParticleEffect.SetActive(false);
		foreach (var (name, tag, x) in new[] { ("Wall", "Building", 10f), ("Barrel", "Metal", 14f), ("Block", "Concrete", -14f) })
			Make(name, new Vector3(x, 1f, 15f), level, tag).AddComponent<Collider>();

		// Both controllers go on the GameController object made first, keeping the click order the
		// earlier comment describes.
		if (scene == 1) {
			var hud = controller.AddComponent<GameController>();
			hud.guiSkin = skin;
			hud.level = level;
			hud.joystick = joystick;
			hud.touchpad = touchPad;
			hud.fireButton = fireButton;
			hud.levelClearTex = Tex("levelClearTex");
			hud.comingsoon = Tex("comingsoon");
		} else {
			var hud = controller.AddComponent<GameControllerNew>();
			hud.mySkin = skin;
			hud.Joystick = joystick;
			hud.TouchPad = touchPad;
			// JoystickBG exists only in the mission scene, so only there does Report list it.
			hud.JoystickBG = Ui("JoystickBG", true);
			hud.fireButtonGrGO = fireButton;
			hud.crossHair = Tex("crossHair");
			hud.scoreTex = Tex("scoreTex");
			hud.zoomBtnTex = Tex("zoomBtnTex");
			hud.clockBGGreen = Tex("clockBGGreen");
			hud.clockFGGreen = Tex("clockFGGreen");
			hud.zoomTexGO = Ui("ZoomTex", false);
			hud.pauseButton = Ui("PauseButton", true);
			hud.pauseMenu = Ui("PauseMenu", false);
			hud.PausedPanel = Ui("PausedPanel", false);
			hud.PausedBtn = Ui("PausedBtn", true);
			hud.gameOverMenu = Ui("GameOverMenu", false);
			hud.losePanel = Ui("LosePanel", false);
			hud.missionCompletedMenu = Ui("MissionCompletedMenu", false);
			Make("StopWatch").AddComponent<StopWatch>();
		}
	}

	/// <summary>
	/// A rifle enemy under the level, its pivot at chest height (where its forward ray and its gun
	/// are): body capsule, a head collider on a child, EnemyAI with the projectile.
	/// </summary>
	static GameObject Rifle(string name, Vector3 position, GameObject level, GameObject projectile)
	{
		// With the pivot at y 1, the body sphere spans y 0.5 to 1.5 and the head sphere centred
		// 0.75 up spans 1.5 to 2.0. The two touch without overlapping, so a level ray at y 1.75
		// hits only the head.
		var enemy = Make(name, position, level, "RifleEnemy");
		enemy.AddComponent<CapsuleCollider>();
		enemy.AddComponent<Animation>();
		enemy.AddComponent<EnemyAI>().projectile = projectile;
		var head = Make(name + "_Head", position, enemy, "HeadRifleEnemy").AddComponent<Collider>();
		head.center = new Vector3(0f, 0.75f, 0f);
		head.radius = 0.25f;
		return enemy;
	}

	/// <summary>
	/// Make sets the parent before the position, and the setter converts the given world position
	/// to a local one. For example, GunPoint at (0.3, 1.5, 0.5) under the soldier at the origin is
	/// stored as that same offset and moves with the soldier.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, GameObject parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// UI objects are untagged roots. Adding them to Game.ui is what makes Report print them when
	/// active.
	/// </summary>
	static GameObject Ui(string name, bool active)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		Game.ui.Add(g);
		return g;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		// Host.Prefab takes the object out of the scene before the components are added, so none
		// of them ever runs as part of the scene.
		var g = Host.Prefab(name);
		foreach (var type in components) g.AddComponent(type);
		return g;
	}

	static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };

	static AnimationClip Clip(string name) => new AnimationClip { name = name };

	static AudioClip Sound(string name) => new AudioClip { name = name };
}
