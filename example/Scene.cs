/*
 * Builds the whole scene in code: Load clears the engine and the settings, then makes each manager
 * object and sets its fields. The prefabs sit under an inactive parent, so Engine.Step gives their
 * scripts no Start or Update. Run and Touch drive the engine in fixed 1/60 s steps, and Swipe
 * turns a direction into one Touch. The private helpers create the game objects, and an object
 * gets a collider whenever a positive size is given.
 */
using UnityEngine;
using static ItemType;

/// <summary>
/// The game's scene, built in code as a scene file would hold it, with blank art: empty objects,
/// and sizes for the colliders. The example and the tests load it and play it.
/// </summary>
public static class Scene
{
	/// <summary>
	/// One engine step of 1/60 s; Run and Touch advance time only in steps of this size.
	/// </summary>
	public const float Frame = 1f / 60;
	/// <summary>
	/// Distance from a platform's origin to its spawn point; the end trigger sits 5 further on, at
	/// 105.
	/// </summary>
	public const float PlatformLength = 100;
	/// <summary>
	/// Collider size for coins and power-ups; Make adds a collider only when size.x is positive.
	/// </summary>
	static readonly Vector3 one = new Vector3 (1, 1, 1);

	/// <summary>Saves the key=value settings as the menus and the shop would have, seeds Random with
	/// seed=N, then builds the scene.</summary>
	public static void Load (params string[] settings)
	{
		// Clearing the scene and the settings first lets Load be called again for a fresh game,
		// and resetting Random to seed 0 makes a run without seed=N repeatable.
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		Random.InitState (0);
		foreach (string setting in settings) {
			// Each setting must be key=value with an integer value: int.Parse throws on anything
			// else, and a setting with no = throws on pair [1]. A repeated key keeps its last
			// value.
			string[] pair = setting.Split ('=');
			if (pair [0] == "seed")
				Random.InitState (int.Parse (pair [1]));
			else
				PlayerPrefs.SetInt (pair [0], int.Parse (pair [1]));
		}

		// Prefabs wait under an inactive object, as assets outside the scene.
		GameObject prefabs = Make ("Prefabs");
		prefabs.SetActive (false);

		GameManager game = Make ("Game Manager").AddComponent<GameManager> ();
		// Lane x positions, indexed 0 to 2; BlockScript maps lanes 0, 1 and 2 to -2.5, 0 and 2.5.
		game.lanePositions = new[] { -2.5f, 0f, 2.5f };
		game.gapBetweenCoins = 5;
		game.gravity = 120;
		game.playerLeftRightSpeed = 20;
		game.jetPackHeight = 10;
		game.speedBoostDueToJetPack = 1.5f;
		game.platformCurveAmount = new Vector4 (0, -0.002f, 0, 0);

		ObjectPoolingManager pools = Make ("Pools").AddComponent<ObjectPoolingManager> ();
		pools.coinPool = Pool (Make ("Coin", prefabs, "Coin", one));
		pools.doublecoins = Pool (Make ("Double Coin", prefabs, "dCoins", one));
		// No size is given, so the coin group prefab has no collider.
		pools.groupcoins = Pool (Make ("Coin Group", prefabs, "CoinGroup"));
		// Trains are 18 long, which fits inside BlockScript's 20-unit slots set in Block.
		pools.redTrainPool = Pool (Train ("Red Train", prefabs, 18));
		pools.greenTrainPool = Pool (Train ("Green Train", prefabs, 18));
		pools.slantTrainPool = Pool (Train ("Slant Train", prefabs, 18));
		// Overlap in y is half the summed heights: at y = 0 against the 2-high player box, the
		// small one is hit while the player's y is below 1.5, and the large one while it is below
		// 7.
		pools.smallBarigadePool = Pool (Make ("Small Barigade", prefabs, "SmallBarigade", new Vector3 (2, 1, 0.5f)));
		pools.largeBarigadePool = Pool (Make ("Large Barigade", prefabs, "LargeBarigade", new Vector3 (2, 12, 0.5f)));
		pools.movingTrainPool = Pool (Moving ("Moving Train", prefabs, 18));
		pools.smallMovingTrain = Pool (Moving ("Small Moving Train", prefabs, 9));

		PlatformManager platforms = Make ("Platforms").AddComponent<PlatformManager> ();
		platforms.startPos = new Vector3 (0, 0, 20);
		platforms.platform = new[] { Platform ("Platform A", prefabs), Platform ("Platform B", prefabs) };

		BlockManager blocks = Make ("Blocks").AddComponent<BlockManager> ();
		// BlockManager copies one of these three at random per platform. Each lane has four slots
		// 20 apart, so obstacles start 10, 30, 50 and 70 past the block's z.
		blocks.blocks = new[] {
			Block (prefabs, false, new[] { Coins, RedTrain, Barigade, Coins }, new[] { Barigade, Coins, LargeBarigade, GreenTrain },
			       new[] { SlantTrain, Coins, Coins, MovingTrain }),
			Block (prefabs, false, new[] { SmallMovingTrain, Coins, Coins, LargeBarigade }, new[] { Coins, SlantTrain, Barigade, Coins },
			       new[] { RedTrain, Barigade, Coins, Coins }),
			Block (prefabs, true, new[] { Coins, Coins, Barigade, Coins }, new[] { Barigade, Coins, Coins, Coins },
			       new[] { Coins, GreenTrain, Coins, Coins })
		};

		PowerUpGenerator powers = Make ("Power Ups").AddComponent<PowerUpGenerator> ();
		powers.powerUps = new[] { Make ("Magnet", prefabs, "MagnetPower", one), Make ("Jetpack", prefabs, "JatPackPower", one),
			Make ("Double Coins", prefabs, "DoublyCoins", one), Make ("Shoe", prefabs, "Shoe", one) };

		// SaveMe is added before the object is made inactive, so Awake has already set
		// SaveMe.instance, which the example reads while the offer is hidden.
		GameObject saveMe = Make ("Save Me");
		saveMe.AddComponent<SaveMe> ();
		saveMe.SetActive (false);
		Make ("GUI").AddComponent<GamePlayGUI> ();
		SoundFxManager sounds = Make ("Sounds").AddComponent<SoundFxManager> ();
		sounds.powerupSound = sounds.gameObject.AddComponent<AudioSource> ();
		sounds.coinCollectSound = sounds.gameObject.AddComponent<AudioSource> ();
		sounds.jumpSound = sounds.gameObject.AddComponent<AudioSource> ();
		Make ("Upper Coins").AddComponent<UpperCoinsScript> ();

		GameObject player = Make ("Player");
		CharacterController controller = player.AddComponent<CharacterController> ();
		// The player's collision box; Engine.Step sends OnTriggerEnter to this object for each
		// collider that starts to overlap it.
		controller.size = new Vector3 (1, 2, 1);
		player.AddComponent<Animator> ();
		PlayerScript script = player.AddComponent<PlayerScript> ();
		script.controller = controller;
		script.playerFBX = new GameObject[4];
		// One model per selectable character, all hidden. Each starts in the Run state that the
		// example prints as animation.
		for (int i = 0; i < 4; i++) {
			script.playerFBX [i] = Make ("Model " + i, player);
			script.playerFBX [i].AddComponent<Animator> ().Play ("Run");
			script.playerFBX [i].SetActive (false);
		}
		script.magnetObject = new[] { Make ("Magnet", player) };
		script.jetPackObject = new[] { Make ("Jetpack", player) };

		PlayerCollisionDetector detector = player.AddComponent<PlayerCollisionDetector> ();
		detector.coinPfx = Make ("Coin Particles", player).AddComponent<ParticleEmitter> ();
		detector.coinSliderParent = Make ("Power Bar");
		detector.doubleCoinSlider = Make ("Power Bar Fill", detector.coinSliderParent);
		detector.doubleCoinSlider.transform.localScale = new Vector3 (0.8f, 0.7f, 0.4f);
		// The power bar starts hidden and sits at the scene root, not under the player.
		detector.coinSliderParent.SetActive (false);
		// The detector gets the pools' own objects, not the prefabs.
		detector.coinPool = pools.coinPool.gameObject;
		detector.doublecoinPool = pools.doublecoins.gameObject;
		detector.barScaleTime = 0.1f;
		detector.shoes = new[] { Make ("Left Shoe", player), Make ("Right Shoe", player) };
		// Both shoes start hidden; the example reports shoes from the first one's activeSelf.
		detector.shoes [0].SetActive (false);
		detector.shoes [1].SetActive (false);
		detector.saveMe = saveMe;
		detector.hitSound = player.AddComponent<AudioSource> ();
		player.AddComponent<PlayerAnimationController> ();
		player.AddComponent<PlayerPowerManager> ();
		player.AddComponent<SwipeControl> ();

		Make ("Chaser").AddComponent<PlayerEnemyController> ();
		GameObject track = Make ("Track");
		// A fresh material with no vectors set; GetVector on this Material throws for any name not
		// yet set.
		track.AddComponent<Renderer> ().sharedMaterial = new Material ();
		track.AddComponent<SetShaderOffsets> ();
	}

	public static void Run (float seconds)
	{
		// The step count is rounded: run 0.5 gives 30 frames, run 0.01 gives 1 (0.6 rounded), and
		// run 0.005 gives none.
		for (int i = 0; i < System.Math.Round (seconds / Frame); i++)
			Engine.Step (Frame);
	}

	/// <summary>One swipe, 200 pixels in the direction given.</summary>
	public static bool Swipe (string direction)
	{
		// The index picks the matching move below; any other word, including a different case such
		// as Left, gives -1, no touch and false.
		int i = System.Array.IndexOf (new[] { "left", "right", "up", "down" }, direction);
		if (i >= 0)
			Touch (new[] { new Vector3 (-200, 0, 0), new Vector3 (200, 0, 0), new Vector3 (0, 200, 0), new Vector3 (0, -200, 0) } [i]);
		return i >= 0;
	}

	/// <summary>A touch pressed for a frame, then released the next, moved by move.</summary>
	public static void Touch (Vector3 move)
	{
		Input.mousePosition = new Vector3 (400, 400, 0);
		Input.buttonDown = true;
		// Two frames are needed: SwipeControl records the press position on the down frame and
		// measures the move on the up frame, and Engine.Step clears both flags after each frame.
		Engine.Step (Frame);
		// A 200-pixel move is past SwipeControl's minSwipeDistance of 50, so it counts as a swipe,
		// not a tap.
		Input.mousePosition += move;
		Input.buttonUp = true;
		Engine.Step (Frame);
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", Vector3 size = default, Vector3 at = default)
	{
		GameObject g = new GameObject (name) { tag = tag };
		// The parent is set before localPosition because the parent setter keeps the world
		// position; set the other way round, at would end up changed by the parent's position.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = at;
		if (size.x > 0)
			g.AddComponent<Collider> ().size = size;
		return g;
	}

	static ObjectPooling Pool (GameObject prefab)
	{
		// Each pool gets its own root object named after its prefab, such as Coin Pool.
		ObjectPooling pool = Make (prefab.name + " Pool").AddComponent<ObjectPooling> ();
		pool.objectToPool = prefab;
		return pool;
	}

	// "Side Collider" boxes along the train's sides: a player changing lanes into it hits them first.
	static GameObject Train (string name, GameObject parent, float length)
	{
		// The side colliders are 0.5 wide at x = ±1.25 and so reach 0.5 past the train's 2-wide
		// box, while being 2 shorter than it, so a head-on approach in the same lane meets the
		// train box first.
		GameObject train = Make (name, parent, "Train", new Vector3 (2, 4, length));
		Make ("Side Collider", train, "Side Collider", new Vector3 (0.5f, 4, length - 2), new Vector3 (-1.25f, 0, 0));
		Make ("Side Collider", train, "Side Collider", new Vector3 (0.5f, 4, length - 2), new Vector3 (1.25f, 0, 0));
		return train;
	}

	// The "trainMove" trigger, across all lanes, runs 60 ahead of its train toward the player.
	static GameObject Moving (string name, GameObject parent, float length)
	{
		// At 12 wide, the trigger spans all three lanes at ±2.5 plus the player's width, so the
		// player crosses it from any lane.
		GameObject trigger = Make (name, parent, "trainMove", new Vector3 (12, 4, 1));
		trigger.AddComponent<movetrain> ();
		// movetrain moves the trigger, and the body follows as its child, since Transform keeps
		// child positions relative to the parent.
		Train (name + " Body", trigger, length).transform.localPosition = new Vector3 (0, 0, 60);
		return trigger;
	}

	// The "Spwan Point" at the far end, and a trigger the player reaches once the platform is behind it.
	static GameObject Platform (string name, GameObject parent)
	{
		GameObject platform = Make (name, parent);
		// No size is given, so this point has no collider and only marks a position 100 ahead of
		// the platform's origin.
		Make ("Spwan Point", platform, at: new Vector3 (0, 0, PlatformLength));
		// At 30 high, the trigger still catches a player flying at jetPackHeight 10, since the
		// overlap in y reaches 16.
		Make ("Platform End", platform, "PlatformEnd", new Vector3 (12, 30, 1), new Vector3 (0, 0, PlatformLength + 5));
		return platform;
	}

	static GameObject Block (GameObject parent, bool doubleCoins, ItemType[] left, ItemType[] center, ItemType[] right)
	{
		GameObject block = Make (doubleCoins ? "Double Coin Block" : "Block", parent);
		BlockScript layout = block.AddComponent<BlockScript> ();
		layout.leftLaneItem = left;
		layout.centerLaneItem = center;
		layout.rightLaneItem = right;
		// Slot i starts at block z + 20i + 10, so the last of four slots starts at 70.
		layout.trainLength = 20;
		layout.initialTrainGap = 10;
		if (doubleCoins)
			block.AddComponent<GenerateDoubleCoinsInBlock> ();
		else
			block.AddComponent<GenerateCoinsInBlock> ();
		return block;
	}
}
