using UnityEngine;

/// <summary>
/// The save-me offer shown after a crash. Either button continues the run with the player's
/// collisions off; PlayerCollisionDetector turns them on again after 2 s.
/// </summary>
public class SaveMe : MonoBehaviour {

	public static SaveMe instance;

	internal bool pressDiamondButton;
	internal bool pressVideoButton;

	void Awake () {

		instance = this;
	}

	public void OnDiamondButton ()
	{
		pressDiamondButton = true;
		ContinueRun ();
	}

	public void OnVideoButton ()
	{
		pressVideoButton = true;
		ContinueRun ();
	}

	void ContinueRun ()
	{
		gameObject.SetActive (false);
		Game.gameState = Game.GameState.Playing;
		PlayerCollisionDetector.instance.GetComponent<CharacterController> ().detectCollisions = false;
		PlayerAnimationController.instance.PlayRunAnimation ();
	}
}
