/*
 * Reads standard input a line at a time until it ends: "run" steps the scene for that many seconds
 * and prints a status line, "swipe" sends one swipe, "diamond" and "video" press the save-me
 * offer's buttons, and any other line prints the usage.
 */
using System;
using UnityEngine;

// Does the engine's part for the game: loads the scene (key=value settings and seed=N from the
// arguments), then plays it from the commands typed on standard input.
Scene.Load (args);
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	// A seconds value that does not parse falls through to the usage line, as does a swipe whose
	// direction Scene.Swipe rejects.
	if (words.Length == 2 && words [0] == "run" && float.TryParse (words [1], out float seconds)) {
		Scene.Run (seconds);
		Console.WriteLine (Status ());
	} else if (words.Length == 2 && words [0] == "swipe" && Scene.Swipe (words [1])) {
		Console.WriteLine ("swiped " + words [1]);
	} else if (line == "diamond" || line == "video") {
		// The offer object is made active by GameManager.GameIsOver and hidden again by either
		// button, so a press during a run is refused here.
		if (!SaveMe.instance.gameObject.activeSelf) {
			Console.WriteLine ("the save-me offer is not showing");
		} else {
			if (line == "diamond")
				SaveMe.instance.OnDiamondButton ();
			else
				SaveMe.instance.OnVideoButton ();
			Console.WriteLine ("pressed " + line + ": the run goes on");
		}
	} else {
		Console.WriteLine ("commands: run SECONDS | swipe left|right|up|down | diamond | video");
	}
}

static string Status ()
{
	PlayerScript player = PlayerScript.instance;
	Vector3 at = player.transform.position;
	int index = MyPlayerSelection.PlayerIndex;
	// Only models 0 to 3 exist, so a PlayerIndex setting of 7, say, prints "-" instead of indexing
	// past playerFBX.
	string animation = index >= 0 && index < 4 ? player.playerFBX [index].GetComponent<Animator> ().state : "-";
	PlayerPowerManager power = PlayerPowerManager.instance;
	PlayerCollisionDetector detector = PlayerCollisionDetector.instance;
	// bar is the x scale of the double-coin fill, and trackEnd is the z of the spawn point that
	// PlatformManager keeps.
	return $"t={Time.time:0.00} x={at.x:0.00} y={at.y:0.00} z={at.z:0.0} lane={player.currentLane} state={Game.gameState} "
		+ $"animation={animation} coins={GamePlayGUI.instance.coins} speed={player.speed:0.000} magnet={power.isMagnetEnabled} "
		+ $"jetpack={power.isJetpackEnabled} doubleCoins={detector.doubleCoin} shoes={detector.shoes [0].activeSelf} "
		+ $"jumpHeight={GameManager.instance.jumpHeight} bar={detector.doubleCoinSlider.transform.localScale.x:0.00} "
		+ $"chaser={PlayerEnemyController.Static.currentEnemyState} trackEnd={PlatformManager.instance.spawnPoint.z:0} "
		+ $"powerUpOnScreen={PowerUpGenerator.instance.isPowerOnScreen}";
}
