/*
 * Switches the player's run animation between Run and RunMagnet on its own Animator and on every
 * character model. PlayerScript schedules and cancels PlayRunAnimation by name through Invoke.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {

	public static PlayerAnimationController instance;

	void Awake () {
	
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void PlayRunAnimation()
	{
		// Rolling ends here even outside play, and this delayed call is what clears the flag that
		// DownSwiped sets.
		PlayerScript.instance.isRolling = false;
		if (Game.gameState != Game.GameState.Playing) 
		{
			return;
		}

		if (PlayerPowerManager.instance.isMagnetEnabled) {
			GetComponent<Animator> ().Play ("RunMagnet");
			for(int i = 0; i < PlayerScript.instance.playerFBX.Length; i++)
			{
				PlayerScript.instance.playerFBX[i].GetComponent<Animator>().Play ("RunMagnet");
			}
		}
		else{
			GetComponent<Animator>().Play ("Run");
			for(int i = 0; i < PlayerScript.instance.playerFBX.Length; i++)
			{
				
				PlayerScript.instance.playerFBX[i].GetComponent<Animator>().Play ("Run");
			}
		}

	}

	/// <summary>
	/// Called when the magnet ends, so it plays plain Run whatever the magnet flag says.
	/// </summary>
	internal void OnMagnetDisable ()
	{
		if (Game.gameState != Game.GameState.Playing) 
		{
			return;
		}
		GetComponent<Animator> ().Play ("Run");
		for(int i = 0; i < PlayerScript.instance.playerFBX.Length; i++)
		{
			
			PlayerScript.instance.playerFBX[i].GetComponent<Animator>().Play ("Run");
		}
	}
}
