// The gameplay scene as the game's scene holds it, every public field that a script reads filled,
// and the way the game reaches it: the main menu's level button. Art and sound are blank
// placeholders: named clips, empty objects. Used by the example program and by the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public static class GamePlayScene
{
	/// <summary>
	/// Build creates one object per segment, each a child of the previous one and the first a child
	/// of the player, so Transform.Find with this path from the player reaches the wrist that holds
	/// the hand and the bat.
	/// </summary>
	public const string BatPath = "Armature/root_ground/root_hips/spine_lower/spine_upper/arm_shoulder_1_right/arm_shoulder_2_right/arm_elbow_right/arm_wrist_right";

	/// <summary>The main menu's button for the level; the gameplay scene is built once the menu has loaded it, and runs one frame.</summary>
	public static void StartLevel(int level)
	{
		new GameObject("MainMenu").AddComponent<MainMenuGui>().LevelButtonFnc(level);
		// LevelButtonFnc stores the level in MainMenuGui.LevelNo and calls Application.LoadLevel,
		// which here only records the name in loadedLevelName, so this check is what decides
		// whether the gameplay scene is built.
		if (Application.loadedLevelName == "GamePlay")
		{
			// Clear has to come before Build, because each GameObject joins Host.Scene as it is
			// constructed; it drops the menu object and anything left from an earlier run.
			Host.Clear();
			Build();
		}
		// When the level was not loaded, this frame runs the menu object alone; otherwise it sends
		// Start to each active enabled script of the new scene, then Update.
		Host.Frame();
	}

	/// <summary>An object of the scene by name, active or not.</summary>
	public static GameObject Get(string name) => Host.Scene.FirstOrDefault(g => g.name == name);

	/// <summary>
	/// The GameObject constructor already adds the object to Host.Scene. An object made inactive
	/// here hides its whole subtree from frames, contacts and GameObject.Find, but Get still finds
	/// it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag, activeSelf = active };
		go.transform.parent = parent?.transform;
		go.transform.position = at;
		return go;
	}

	/// <summary>
	/// The prefab, and any children it has by then, leaves Host.Scene, so frames skip its scripts
	/// and Get cannot find it. Components added afterwards still belong to it, and Instantiate
	/// copies them into live clones.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Host.MakePrefab(go);
		return go;
	}

	static T Collider<T>(GameObject go, bool trigger = false) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>Fills each named field of a script with a blank clip of that name.</summary>
	static void Clips(object script, string names)
	{
		// Each name must be a public instance field of the script's own type; otherwise GetField
		// returns null and SetValue throws.
		foreach (string name in names.Split(' '))
			script.GetType().GetField(name).SetValue(script, new AudioClip { name = name });
	}

	static void Build()
	{
		GameObject manager = Obj("GamePlayManager");
		SceneManager scene = manager.AddComponent<SceneManager>();
		GameManager game = manager.AddComponent<GameManager>();
		manager.AddComponent<FireBase>();
		// Sets L1..L10 inactive and P1Point..P10Point along x at i, so P3Point sits at (3, 0, 0);
		// SceneManager must declare each of those field names.
		for (int i = 1; i <= 10; i++)
		{
			typeof(SceneManager).GetField("L" + i).SetValue(scene, Obj("L" + i, active: false));
			typeof(SceneManager).GetField("P" + i + "Point").SetValue(scene, Obj("P" + i + "Point", at: new Vector3(i, 0, 0)).transform);
		}
		scene.MusicOn = Obj("MusicOn");
		scene.MusicOff = Obj("MusicOff");
		scene.SoundOn = Obj("SoundOn");
		scene.SoundOff = Obj("SoundOff");
		scene.LevelDescriptionText = Obj("LevelDescription").AddComponent<Text>();
		scene.RateUSPanl = Obj("RateUSPanel", active: false);
		game.LevelPassedPanel = Obj("LevelPassedPanel", active: false);
		game.LevelFailedPanel = Obj("LevelFailedPanel", active: false);
		Obj("BackgroundMusic", tag: "AudioSource").AddComponent<AudioSource>();
		GameObject camera = Obj("Main Camera", at: new Vector3(0, 2, -5), tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<v3rdPersonCamera>();

		GameObject player = scene.player = Obj("Player", tag: "Player");
		// The player starts out grounded: the stub Animator keeps this parameter as 1 until the
		// host or a script changes it.
		player.AddComponent<Animator>().SetBool("IsGrounded", true);
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<vThirdPersonController>();
		PlayerMovement move = player.AddComponent<PlayerMovement>();
		Clips(move, "HitSound AfterJumpSound PunchSound KickSound PickSound BatClip FireMake FireRelease Stamna");
		move.FireButton = Obj("FireButton");
		move.CrossHairImage = Obj("CrossHair");
		move.PunchButton = Obj("PunchButton");
		move.BatButton = Obj("BatButton", active: false);
		move.Particle = Obj("StamnaParticle", active: false);
		move.PlayerStamnaSlider = Obj("StamnaSlider").AddComponent<Slider>();
		move.TautrialText = Obj("TutorialText").AddComponent<Text>();
		// After the loop, bone is arm_wrist_right, eight levels below the player.
		GameObject bone = player;
		foreach (string name in BatPath.Split('/'))
			bone = Obj(name, bone);
		move.RightHand = Obj("hand_right", bone);
		// The bat starts inactive, so its trigger collider takes part in no Host.Contact until
		// something activates it.
		move.Bat = Obj("Bat", bone, active: false);
		move.Bat.AddComponent<BatScript>();
		Collider<BoxCollider>(move.Bat, true);
		move.FireParticle = Prefab("FireBall");
		move.FireParticle.AddComponent<ParticleCollision>();
		move.CrackImage = Prefab("CrackImage");
		move.CrackImage.AddComponent<DestroyParticle>();
		// The feet sit 0.2 either side of the player and 0.1 up; their trigger colliders are added
		// further down, after each FootPrints has its prefab.
		FootPrints left = Obj("LeftFoot", player, new Vector3(-0.2f, 0.1f, 0)).AddComponent<FootPrints>();
		left.Leftfoot = true;
		left.LeftFoot = Prefab("LeftPrint");
		FootPrints right = Obj("RightFoot", player, new Vector3(0.2f, 0.1f, 0)).AddComponent<FootPrints>();
		right.Rightfoot = true;
		right.RightFoot = Prefab("RightPrint");
		Collider<BoxCollider>(left.gameObject, true);
		Collider<BoxCollider>(right.gameObject, true);
		Collider<BoxCollider>(Obj("Terrain", tag: "Terrain"));

		GameObject hunter = Obj("Hunter", at: new Vector3(0, 0, 60), tag: "Enemy");
		hunter.AddComponent<Animator>();
		hunter.AddComponent<NavMeshAgent>();
		hunter.AddComponent<Rigidbody>();
		hunter.AddComponent<CapsuleCollider>();
		hunter.AddComponent<AudioSource>();
		hunter.AddComponent<bl_MiniMapItem>();
		EnemyAI enemy = hunter.AddComponent<EnemyAI>();
		enemy.Health = 3;
		Clips(enemy, "HitSound");
		GameObject fist = Obj("Fist", hunter);
		fist.AddComponent<Playerdetection>();
		Collider<BoxCollider>(fist, true);

		// A single ShotText, ScoreText and Blood prefab is shared by both monsters.
		TextMesh shot = Prefab("ShotText").AddComponent<TextMesh>(), score = Prefab("ScoreText").AddComponent<TextMesh>();
		GameObject blood = Prefab("Blood");
		// The Dino is named Dinosaur and placed at x 100; the Spider keeps its name and is placed
		// at x -100. Each gets its own head child, whose collider ParticleCollision compares
		// against the one it hits to pick HedDeath over Hit.
		foreach ((string kind, float x) in new[] { ("Dino", 100f), ("Spider", -100f) })
		{
			GameObject monster = Obj(kind == "Dino" ? "Dinosaur" : "Spider", at: new Vector3(x, 0, 0));
			monster.AddComponent<Animation>();
			monster.AddComponent<NavMeshAgent>();
			monster.AddComponent<AudioSource>();
			monster.AddComponent<BoxCollider>();
			monster.AddComponent<bl_MiniMapItem>();
			AttackingAI ai = monster.AddComponent<AttackingAI>();
			ai.Dino = kind == "Dino";
			ai.Spider = !ai.Dino;
			ai.Health = 3;
			Clips(ai, "DinoDeathSound RunSound Attacksound IdleSound SpiderDeathSound");
			ai.ShotText = shot;
			ai.ScoreText = score;
			ai.BloodFX = blood;
			ai.HeadCollider = Obj(kind + "Head", monster).AddComponent<BoxCollider>();
			// Fifteen root objects per kind, for example DinoPoint15 at (100, 0, 45); they are not
			// children of the monster.
			for (int k = 1; k <= 15; k++)
				Obj(kind + "Point" + k, at: new Vector3(x, 0, 3 * k));
		}

		GameObject car = move.tempenemy = Obj("Car", at: new Vector3(0, 0, -50));
		Collider<BoxCollider>(car);
		car.AddComponent<AudioSource>();
		train2 train = car.AddComponent<train2>();
		train.Speed = 5;
		// A 20 by 10 rectangle, CarPoint1 (10, -50) through CarPoint4 (-10, -50). The car starts
		// at (0, 0, -50) with index 0, so at speed 5 and 1/60 s frames it moves 1/12 per frame and
		// reaches CarPoint1 after 120 frames.
		train.Points = new[] { (10, -50), (10, -40), (-10, -40), (-10, -50) }
			.Select((p, i) => Obj("CarPoint" + (i + 1), at: new Vector3(p.Item1, 0, p.Item2)).transform).ToArray();
		car.AddComponent<CarStop>();
		CarDestroy crash = car.AddComponent<CarDestroy>();
		crash.Explosion = Prefab("Explosion");
		Clips(crash, "HitSound");
		GameObject inside = Obj("CarTrigger", car);
		inside.AddComponent<CarPlayerDetection>();
		Collider<BoxCollider>(inside, true);
		GameObject rock = Obj("Rock", at: new Vector3(0, 0, -60));
		rock.layer = 10;
		Collider<BoxCollider>(rock);
		rock.AddComponent<Rigidbody>();

		Collider<BoxCollider>(Obj("Tree", at: new Vector3(20, 0, 20), tag: "Tree"));
		GameObject pickup = Obj("BatPickup", at: new Vector3(5, 0, 5));
		pickup.AddComponent<BatPick>();
		Collider<BoxCollider>(pickup);
		pickup.AddComponent<bl_MiniMapItem>();
		// Location is a child of the inactive L1, so its trigger gets no contact, and L1Complete
		// gets no Start, until L1 is activated.
		GameObject location = Obj("Location", Get("L1"), new Vector3(50, 0, 50));
		location.AddComponent<L1Complete>();
		Collider<BoxCollider>(location, true);
		Obj("PunchKickButton").AddComponent<PointerClick>();
		Obj("Marker").AddComponent<DrawGizmos>().num = 1;
	}
}
