using UnityEngine;

/// <summary>
/// Holds the game's settings, and ends the run.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public float[] lanePositions;
	public float gapBetweenCoins;
	public float gravity;
	public float playerStartSpeed = 30f;
	public float playerLeftRightSpeed;
	public float jumpHeight = 40f;
	public float jetPackHeight;
	public float speedBoostDueToJetPack;
	public float powerDuration = 7f;
	public Vector4 platformCurveAmount;

	internal bool gameoverboolean;

	// A run plays from the scene's start.
	void Awake () {

		instance = this;
		Game.gameState = Game.GameState.Playing;
	}

	/// <summary>
	/// Stops the run, has PlayerCollisionDetector hide the bars, and shows the save-me offer.
	/// </summary>
	internal void GameIsOver ()
	{
		Game.gameState = Game.GameState.GameOver;
		gameoverboolean = true;
		SaveMe.instance.gameObject.SetActive (true);
	}
}
