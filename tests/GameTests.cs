/*
 * Drives the game's Unity scene through the Scene and Engine helpers and checks the results on the
 * game's singletons: PlayerScript, PlayerCollisionDetector, GameManager, ObjectPoolingManager and
 * others. Each test first calls Scene.Load, optionally with a setting such as "seed=1" or
 * "PlayerIndex=2", then advances game time with Scene.Run, gives input with Swipe or Touch, and
 * asserts. The static helpers at the top read the selected model's animation, compare positions,
 * list active pooled objects and lay items in a lane. Scene.Load comes first in every test because
 * the helpers and assertions read the singletons it sets up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the example's scene and plays it. One class, so the tests run one at a time.
public class GameTests
{
	static PlayerScript Player => PlayerScript.instance;
	static PlayerCollisionDetector Detector => PlayerCollisionDetector.instance;
	/// <summary>
	/// Reads the Animator of the model selected by MyPlayerSelection.PlayerIndex, so it follows
	/// whichever model a "PlayerIndex=" load chose.
	/// </summary>
	static string Animation => Player.playerFBX [MyPlayerSelection.PlayerIndex].GetComponent<Animator> ().state;

	/// <summary>
	/// Sums the absolute differences of the three axes, so (0,0,10) and (0,0,10.0005) count as the
	/// same point despite float drift.
	/// </summary>
	static bool Same (Vector3 a, Vector3 b) => Mathf.Abs (a.x - b.x) + Mathf.Abs (a.y - b.y) + Mathf.Abs (a.z - b.z) < 0.001f;

	/// <summary>
	/// Only active pool objects count, so a recycled, inactive object left at a spot does not
	/// match.
	/// </summary>
	static bool At (ObjectPooling pool, Vector3 at) => Active (pool).Any (g => Same (g.transform.position, at));

	/// <summary>
	/// objectArrayList holds untyped entries, so each one is cast to GameObject before filtering on
	/// activeSelf.
	/// </summary>
	static IEnumerable<GameObject> Active (ObjectPooling pool) => pool.objectArrayList.Cast<GameObject> ().Where (g => g.activeSelf);

	/// <summary>
	/// Blocks are found among objects with the "Untagged" tag and kept only if they carry a
	/// BlockScript.
	/// </summary>
	static IEnumerable<BlockScript> Blocks () =>
		GameObject.FindGameObjectsWithTag ("Untagged").Select (g => g.GetComponent<BlockScript> ()).Where (b => b != null);

	/// <summary>
	/// Each tag name is passed to FindGameObjectsWithTag and the results are joined, giving every
	/// spawned power-up of the four kinds.
	/// </summary>
	static IEnumerable<GameObject> PowerUps () =>
		new[] { "MagnetPower", "JatPackPower", "DoublyCoins", "Shoe" }.SelectMany (GameObject.FindGameObjectsWithTag);

	// Takes an obstacle or coin from its pool and puts it in a lane ahead of the player, as a block does.
	static GameObject Place (ObjectPooling pool, float z, int lane = 1)
	{
		GameObject g = pool.GetObject ();
		// The lane index picks the x position from lanePositions, and lane 1 is the player's
		// starting lane.
		g.transform.position = new Vector3 (GameManager.instance.lanePositions [lane], 0, z);
		g.SetActive (true);
		return g;
	}

	// Runs into power-up 0-3 (magnet, jetpack, double coins, shoe), laid just ahead of the player.
	static void PickUp (int power)
	{
		// The power-up is placed 3 units ahead, and the 0.2 seconds of play that follow carry the
		// player into it.
		Object.Instantiate (PowerUpGenerator.instance.powerUps [power], Player.transform.position + new Vector3 (0, 0, 3), Quaternion.identity);
		Scene.Run (0.2f);
	}

	[Fact]
	public void TrackLaysPlatformsEndToEndAndMovesAPassedOneToTheEnd ()
	{
		// The fixed seed gives a repeatable layout of platforms, blocks and coin rows.
		Scene.Load ("seed=1");
		Scene.Run (0.5f);
		PlatformManager track = PlatformManager.instance;
		Assert.Equal (track.minNoOfPlatform, track.platformArrayList.Count);
		Vector3 start = track.startPos;
		// Each platform must begin where the previous one's "Spwan Point" child lies and carry
		// exactly one block there. After the loop, start holds the end of the last platform.
		foreach (GameObject platform in track.platformArrayList) {
			Assert.True (Same (start, platform.transform.position));
			Assert.Single (Blocks (), b => Same (b.transform.position, start));
			start = platform.transform.FindChild ("Spwan Point").position;
		}

		GameObject first = (GameObject)track.platformArrayList [0];
		// Putting the player 3 units past the first platform's far end makes that platform count
		// as passed.
		Player.transform.position = new Vector3 (0, 0, first.transform.position.z + Scene.PlatformLength + 3);
		Scene.Run (0.2f);
		Assert.True (Same (start, first.transform.position));
		// The passed platform moves to the old end and the spawn point advances by one platform
		// length.
		Assert.Equal (start.z + Scene.PlatformLength, track.spawnPoint.z);
		Scene.Run (0.1f);
		Assert.Single (Blocks (), b => Same (b.transform.position, start));
		// The new power-up sits 10 units beyond the advanced spawn point.
		Assert.Equal (track.spawnPoint.z + 10, Assert.Single (PowerUps ()).transform.position.z);
	}

	[Fact]
	public void BlocksPlaceObstaclesFromTheirPoolsAndCoinRowsAtTheSlots ()
	{
		Scene.Load ("seed=1");
		Scene.Run (0.5f);
		ObjectPoolingManager m = ObjectPoolingManager.instance;
		// The array follows ItemType order, so (int)item picks the matching pool. A Coins slot
		// never indexes it, because the assertion below stops at the Coins check.
		ObjectPooling[] pools = { null, m.smallBarigadePool, m.largeBarigadePool, m.redTrainPool, m.greenTrainPool,
			m.slantTrainPool, m.movingTrainPool, m.smallMovingTrain };
		int[] rows = new int[2];
		foreach (BlockScript block in Blocks ()) {
			// Blocks with GenerateDoubleCoinsInBlock lay only double coins, with no plain coins
			// beside them.
			bool doubleOnly = block.GetComponent<GenerateDoubleCoinsInBlock> () != null;
			ItemType[][] lanes = { block.leftLaneItem, block.centerLaneItem, block.rightLaneItem };
			for (int lane = 0; lane < 3; lane++)
				for (int slot = 0; slot < lanes [lane].Length; slot++) {
					ItemType item = lanes [lane] [slot];
					// Slot start z equals block z plus slot times trainLength plus
					// initialTrainGap. For example, a block at 100 with trainLength 30 and gap 10
					// puts slot 1 at 140.
					Vector3 start = new Vector3 (GameManager.instance.lanePositions [lane], 0,
						block.transform.position.z + slot * block.trainLength + block.initialTrainGap);
					Assert.True (item == ItemType.Coins || At (pools [(int)item], start));
					// A coin row counts as present when a double coin lies 3 units past the slot
					// start, and rows may follow only Coins or Barigade slots.
					bool row = At (m.doublecoins, start + new Vector3 (0, 0, 3));
					Assert.True (!row || item == ItemType.Coins || item == ItemType.Barigade);
					for (int coin = 0; coin < 3; coin++) {
						// The three coins run from 3 units past the start, spaced by
						// gapBetweenCoins.
						Vector3 spot = start + new Vector3 (0, 0, 3 + coin * GameManager.instance.gapBetweenCoins);
						Assert.Equal (row, At (m.doublecoins, spot));
						Assert.Equal (row && !doubleOnly, At (m.coinPool, spot));
					}
					// rows[0] counts rows in ordinary blocks and rows[1] counts rows in
					// double-only blocks.
					rows [doubleOnly ? 1 : 0] += row ? 1 : 0;
				}
		}
		Assert.True (rows [0] > 0 && rows [1] > 0);
		Assert.Equal (3 * rows [0], Active (m.coinPool).Count ());
		// Every row has three double coins, but only rows in ordinary blocks add plain coins. For
		// example, 2 ordinary rows and 1 double-only row give 6 active coins and 9 active double
		// coins.
		Assert.Equal (3 * (rows [0] + rows [1]), Active (m.doublecoins).Count ());
	}

	[Fact]
	public void PoolReusesAnInactiveObjectElseMakesOneUnderThePool ()
	{
		Scene.Load ();
		ObjectPooling pool = ObjectPoolingManager.instance.redTrainPool;
		// With no free object in the pool, a new one is made and parented under the pool.
		GameObject made = pool.GetObject ();
		Assert.Same (pool.transform, made.transform.parent);
		made.SetActive (false);
		// A deactivated object is handed out again instead of a new one.
		Assert.Same (made, pool.GetObject ());
		made.SetActive (true);
		// While that object stays active, the pool must make a second one, so the list grows to 2.
		Assert.NotSame (made, pool.GetObject ());
		Assert.Equal (2, pool.objectArrayList.Count);
	}

	[Fact]
	public void PlayerRunsForwardFasterOnTheGroundAsTheChosenModel ()
	{
		Scene.Load ("PlayerIndex=2");
		Scene.Run (0.25f);
		// A quarter second of running moves the player to about z = 7.
		Assert.InRange (Player.transform.position.z, 6.9f, 7.1f);
		Assert.True (Player.speed > GameManager.instance.playerStartSpeed);
		// Only the model at index 2 is shown.
		Assert.Equal (new[] { false, false, true, false }, Player.playerFBX.Select (model => model.activeSelf));
	}

	[Fact]
	public void SwipesChangeLaneJumpAndRoll ()
	{
		Scene.Load ();
		Scene.Run (0.1f);
		Scene.Swipe ("left");
		Scene.Run (0.2f);
		Assert.Equal (0, Player.currentLane);
		Assert.Equal (GameManager.instance.lanePositions [0], Player.transform.position.x);
		Scene.Swipe ("left");
		// A further left swipe from lane 0 leaves the lane unchanged.
		Assert.Equal (0, Player.currentLane);

		Scene.Swipe ("up");
		Scene.Run (0.1f);
		Assert.True (Player.transform.position.y > 1);
		float rising = Player.yPos;
		Scene.Swipe ("up");
		// A second up swipe while airborne leaves yPos lower than before it.
		Assert.True (Player.yPos < rising);

		Scene.Swipe ("down");
		// A down swipe brings the player to the ground and starts the roll. The roll ends by 0.85
		// seconds, and the animation returns to Run.
		Scene.Run (0.15f);
		Assert.Equal (0, Player.transform.position.y);
		Assert.True (Player.isRolling);
		Assert.Equal ("Roll", Animation);
		Scene.Run (0.7f);
		Assert.False (Player.isRolling);
		Assert.Equal ("Run", Animation);
	}

	[Fact]
	public void TrainEndsTheRunButNotWithTheJetpack ()
	{
		Scene.Load ();
		// A train in the player's lane, 15 units ahead, is reached within half a second and ends
		// the run with the save-me panel shown.
		Place (ObjectPoolingManager.instance.redTrainPool, 15);
		Scene.Run (0.5f);
		Assert.Equal (Game.GameState.GameOver, Game.gameState);
		Assert.True (Detector.saveMe.activeSelf);
		Assert.Equal ("DeathTwo", Animation);

		Scene.Load ();
		// With the jetpack active, the same train leaves the run going.
		PickUp (1);
		Place (ObjectPoolingManager.instance.redTrainPool, 15);
		Scene.Run (0.5f);
		Assert.Equal (Game.GameState.Playing, Game.gameState);
	}

	[Fact]
	public void LargeBarigadeIsPassedOnlyRolling ()
	{
		Scene.Load ();
		// The roll started here covers the barrier at 8. The barrier at 25 is reached after the
		// roll has ended and stops the run.
		Scene.Swipe ("down");
		Place (ObjectPoolingManager.instance.largeBarigadePool, 8);
		Scene.Run (0.5f);
		Assert.Equal (Game.GameState.Playing, Game.gameState);
		Place (ObjectPoolingManager.instance.largeBarigadePool, 25);
		Scene.Run (0.6f);
		Assert.Equal (Game.GameState.GameOver, Game.gameState);
	}

	[Fact]
	public void SideHitSendsThePlayerBackAndTheChaserUpClose ()
	{
		Scene.Load ();
		// A train in lane 0, beside the player, blocks a left swipe. The player stays in lane 1
		// and the chaser moves back to within 4 units.
		Place (ObjectPoolingManager.instance.redTrainPool, 20, 0);
		Scene.Run (0.5f);
		Scene.Swipe ("left");
		Scene.Run (0.1f);
		Assert.Equal (1, Player.currentLane);
		Assert.Equal (PlayerEnemyController.PlayerEnemyStates.movingBack, PlayerEnemyController.Static.currentEnemyState);
		Assert.True (PlayerEnemyController.Static.distance < 4);
		Scene.Run (0.3f);
		Assert.Equal (0, Player.transform.position.x);
		Assert.Equal (Game.GameState.Playing, Game.gameState);
		Scene.Run (6);
		Assert.Equal (PlayerEnemyController.PlayerEnemyStates.following, PlayerEnemyController.Static.currentEnemyState);
		// After 6 seconds the chaser follows again, 15 units behind, compared to three decimal
		// places.
		Assert.Equal (Player.transform.position.z - 15, PlayerEnemyController.Static.transform.position.z, 3);
	}

	[Fact]
	public void CoinCountsOneAndDoubleCoinTwo ()
	{
		Scene.Load ();
		// A plain coin adds 1 and is deactivated after pickup.
		GameObject coin = Place (ObjectPoolingManager.instance.coinPool, 5);
		Scene.Run (0.3f);
		Assert.Equal (1, GamePlayGUI.instance.coins);
		Assert.False (coin.activeSelf);

		PickUp (2);
		// With double coins active, a double coin adds 2, so the total reaches 3.
		Place (ObjectPoolingManager.instance.doublecoins, 15);
		Scene.Run (0.3f);
		Assert.Equal (3, GamePlayGUI.instance.coins);
	}

	[Fact]
	public void MagnetLastsSevenSecondsWithItsBar ()
	{
		Scene.Load ("PlayerIndex=2");
		PickUp (0);
		// Collisions are turned off so nothing on the track ends the run during the long waits.
		Player.controller.detectCollisions = false;
		Assert.True (PlayerPowerManager.instance.isMagnetEnabled);
		Assert.True (Player.magnetObject [0].activeSelf && Detector.coinSliderParent.activeSelf);
		Assert.Equal ("RunMagnet", Animation);
		Scene.Run (4);
		// The assertion passes for any x scale that rounds to 0.4 at one decimal place, such as
		// 0.43.
		Assert.Equal (0.4f, Detector.doubleCoinSlider.transform.localScale.x, 1);
		// Jumping during the magnet keeps the RunMagnet animation once the jump is over.
		Player.UpSwiped ();
		Scene.Run (2.7f);
		Assert.True (PlayerPowerManager.instance.isMagnetEnabled);
		Assert.Equal ("RunMagnet", Animation);
		Scene.Run (0.3f);
		// Counting the 0.2 seconds of pickup, the magnet is still on at 6.9 seconds and off at
		// 7.1.
		Assert.False (PlayerPowerManager.instance.isMagnetEnabled || Player.magnetObject [0].activeSelf);
		Assert.Equal ("Run", Animation);
		Scene.Run (1);
		// The bar is hidden a second after the power ends.
		Assert.False (Detector.coinSliderParent.activeSelf);
		Assert.Equal (7, GameManager.instance.powerDuration);
	}

	[Fact]
	public void JetpackFliesWithCoinsInTheAirForSixSeconds ()
	{
		Scene.Load ("PlayerIndex=2");
		PickUp (1);
		Assert.Equal ("Flying", Animation);
		Scene.Run (1);
		// Counting pickup time, the jetpack is still on at 5.8 seconds and off at 6.0. The player
		// then drops from jetPackHeight to the ground within a second.
		Assert.Equal (GameManager.instance.jetPackHeight, Player.transform.position.y);
		Assert.True (Player.jetPackObject [0].activeSelf);
		// Coins are laid at jetPackHeight so they can be collected in flight.
		Assert.Contains (Active (ObjectPoolingManager.instance.coinPool), c => c.transform.position.y == GameManager.instance.jetPackHeight);
		Scene.Run (2);
		Assert.True (GamePlayGUI.instance.coins > 0);
		Scene.Run (2.8f);
		Assert.True (PlayerPowerManager.instance.isJetpackEnabled);
		Scene.Run (0.2f);
		Assert.False (PlayerPowerManager.instance.isJetpackEnabled);
		Assert.Equal ("Jump", Animation);
		Scene.Run (1);
		Assert.Equal (0, Player.transform.position.y);
	}

	[Fact]
	public void DoubleCoinsSwapTheCoinPoolsWhileTheBarRuns ()
	{
		Scene.Load ();
		// A coin group placed far ahead is hidden while double coins run and shown again once they
		// end.
		GameObject group = Place (ObjectPoolingManager.instance.groupcoins, 100);
		PickUp (2);
		Player.controller.detectCollisions = false;
		Assert.True (Detector.doubleCoin && Detector.doublecoinPool.activeSelf);
		Assert.False (group.activeSelf);
		Assert.False (Detector.coinPool.activeSelf);
		Scene.Run (8);
		Assert.False (Detector.doubleCoin || Detector.doublecoinPool.activeSelf || Detector.coinSliderParent.activeSelf);
		Assert.True (Detector.coinPool.activeSelf && group.activeSelf);
	}

	[Fact]
	public void JumpShoesRaiseTheJumpWhileTheBarRuns ()
	{
		Scene.Load ();
		PickUp (3);
		Player.controller.detectCollisions = false;
		// Shoes raise jumpHeight to 50, and it is back to 40 after 8 seconds.
		Assert.Equal (50, GameManager.instance.jumpHeight);
		Scene.Swipe ("up");
		Engine.Step (Scene.Frame);
		// One frame after the swipe, yPos already reflects the higher jump.
		Assert.True (Player.yPos > 45);
		Scene.Run (8);
		Assert.Equal (40, GameManager.instance.jumpHeight);
		Assert.False (Detector.shoes [0].activeSelf);
	}

	[Fact]
	public void NoPowerUpSpawnsWhileOneIsOnScreen ()
	{
		Scene.Load ();
		PowerUpGenerator.instance.GenerateRandomPower (new Vector3 (0, 0, 200));
		PowerUpGenerator.instance.GenerateRandomPower (new Vector3 (0, 0, 300));
		// The second call spawns nothing while the first power-up is still on screen.
		Assert.Single (PowerUps ());
	}

	[Fact]
	public void SaveMeContinuesTheRunWithCollisionsOffForTwoSeconds ()
	{
		Scene.Load ();
		Place (ObjectPoolingManager.instance.redTrainPool, 15);
		Scene.Run (0.5f);
		// The video button resumes play and hides the panel. Collisions stay off and
		// pressVideoButton stays set for about 2 seconds.
		SaveMe.instance.OnVideoButton ();
		Assert.Equal (Game.GameState.Playing, Game.gameState);
		Assert.False (Detector.saveMe.activeSelf);
		Scene.Run (1.9f);
		Assert.False (Player.controller.detectCollisions);
		Assert.True (SaveMe.instance.pressVideoButton);
		Scene.Run (0.2f);
		Assert.True (Player.controller.detectCollisions);
		Assert.False (SaveMe.instance.pressVideoButton);
		Assert.Equal ("Run", Player.GetComponent<Animator> ().state);
	}

	[Fact]
	public void MovingTrainRunsTowardThePlayerOnceTriggered ()
	{
		Scene.Load ();
		GameObject train = Place (ObjectPoolingManager.instance.movingTrainPool, 10);
		Scene.Run (0.5f);
		// Once triggered, the train moves toward the player, so its z drops below the placed 10.
		Assert.True (train.GetComponent<movetrain> ().moveit);
		Assert.True (train.transform.position.z < 10);
	}

	[Fact]
	public void CurvedWorldSetsTheSharedMaterialsOffset ()
	{
		Scene.Load ();
		// One frame is stepped before _QOffset on the shared material is compared with
		// platformCurveAmount.
		Engine.Step (Scene.Frame);
		Material material = GameObject.FindGameObjectsWithTag ("Untagged").Select (g => g.GetComponent<Renderer> ()).Single (r => r != null).sharedMaterial;
		Assert.Equal (GameManager.instance.platformCurveAmount, material.GetVector ("_QOffset"));
	}

	// Swipe, upgrade, game-over and save-me rules.

	[Fact]
	public void TapDoesNothingAndTheLongerMoveDecidesTheSwipe ()
	{
		Scene.Load ();
		Scene.Run (0.1f);
		// A small move changes nothing. In the larger move, the horizontal part (150) outweighs
		// the vertical part (100), so it acts as a right swipe and not a roll.
		Scene.Touch (new Vector3 (30, 20, 0));
		Assert.Equal (1, Player.currentLane);
		Assert.False (Player.isRolling);
		Scene.Touch (new Vector3 (150, -100, 0));
		Assert.Equal (2, Player.currentLane);
		Assert.False (Player.isRolling);
	}

	[Fact]
	public void UpgradeLevelsLengthenThePowers ()
	{
		// Upgrade level 3 sets powerDuration to 14. The magnet is still on at 12.9 seconds of play
		// and off at 13.1.
		Scene.Load ("doubleMagnettime=3");
		PickUp (0);
		Player.controller.detectCollisions = false;
		Scene.Run (12.7f);
		Assert.True (PlayerPowerManager.instance.isMagnetEnabled);
		Scene.Run (0.2f);
		Assert.False (PlayerPowerManager.instance.isMagnetEnabled);
		Assert.Equal (14, GameManager.instance.powerDuration);

		// At double-coin level 5 the power is still on at 15.9 seconds of play and off at 16.1.
		Scene.Load ("doublecointime=5");
		PickUp (2);
		Player.controller.detectCollisions = false;
		Scene.Run (15.7f);
		Assert.True (Detector.doubleCoin);
		Scene.Run (0.2f);
		Assert.False (Detector.doubleCoin);
	}

	[Fact]
	public void CrashHidesTheBarAndDiamondFlagClearsAfterTwoSeconds ()
	{
		Scene.Load ();
		PickUp (0);
		Place (ObjectPoolingManager.instance.redTrainPool, 20);
		Scene.Run (0.5f);
		// A crash while the magnet runs hides the bar and leaves gameoverboolean false.
		Assert.False (Detector.coinSliderParent.activeSelf || GameManager.instance.gameoverboolean);
		SaveMe.instance.OnDiamondButton ();
		Scene.Run (1.9f);
		// pressDiamondButton stays set until about 2 seconds after the diamond button is pressed,
		// and collisions are on again afterwards.
		Assert.True (SaveMe.instance.pressDiamondButton);
		Scene.Run (0.2f);
		Assert.False (SaveMe.instance.pressDiamondButton);
		Assert.True (Player.controller.detectCollisions);
	}
}
