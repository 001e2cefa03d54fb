/*
 * Turns the jetpack and magnet powers on and off, timing each with Invoke, and exposes flags that
 * the collision detector and PlayerScript read every frame. Enabling a power cancels any pending
 * disable first, so a second pickup restarts the timer instead of stacking. Each disable clears
 * PowerUpGenerator's isPowerOnScreen so that another power-up can spawn.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour {

	public static PlayerPowerManager instance;

	internal bool isMagnetEnabled;

	internal bool isJetpackEnabled;

	internal bool isJetPackJustTurnedOff;

	void Awake () {
	
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}
	

	void resetRunAnim()
	{
		PlayerAnimationController.instance.PlayRunAnimation();
	}

	internal void EnableJetPack ()
	{
		// A pending run animation from a lane step or a roll would otherwise replace Flying.
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		// Marks the player as airborne so PlayerScript plays the run animation and restores
		// gravity on landing.
		PlayerScript.instance.hasJumpedFromGround = true;
		for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
			PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("Flying");
		}
		PlayerScript.instance.speedBoostDueToJetPack = GameManager.instance.speedBoostDueToJetPack;

		for (int i = 0; i < PlayerScript.instance.jetPackObject.Length; i++) {
			PlayerScript.instance.jetPackObject[i].SetActive(true);
		}

		// PlayerScript multiplies this by 0.4 into the upward part of its move while grounded.
		PlayerScript.instance.isJetPackActive = 1;

		isJetpackEnabled = true;
		CancelInvoke ("DisableJetPack");
		Invoke ("DisableJetPack", 6);
		
		StartCoroutine (UpperCoinsScript.instance.CreateJetpackCoins ());
		
	}
	


	internal void DisableJetPack ()
	{
		for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
			PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("Jump");
		}

		// Back to normal forward speed.
		PlayerScript.instance.speedBoostDueToJetPack = 1f;

		PowerUpGenerator.instance.isPowerOnScreen = false;
		// PlayerScript clears this again when the player lands.
		isJetPackJustTurnedOff = true;
		isJetpackEnabled = false;
		PlayerScript.instance.isJetPackActive = 0;
		for (int i = 0; i < PlayerScript.instance.jetPackObject.Length; i++) {
			PlayerScript.instance.jetPackObject[i].SetActive(false);
		}

	}
	

	
	internal void EnableMagnet ()
	{
		for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
			PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("RunMagnet");
		}
		
		for (int i = 0; i < PlayerScript.instance.magnetObject.Length; i++) {
			PlayerScript.instance.magnetObject[i].SetActive(true);
		}

		isMagnetEnabled = true;
		CancelInvoke ("DisableMagnet");
		// Magnet length per upgrade level is 9, 11, 13, 15 or 18 seconds, and 7 otherwise.
		if (PlayerPrefs.GetInt ("doubleMagnettime") == 1) {
			Invoke ("DisableMagnet", 9);
		} 
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 2) {
			Invoke ("DisableMagnet", 11);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 3) {
			Invoke ("DisableMagnet", 13);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 4) {
			Invoke ("DisableMagnet", 15);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 5) {
			Invoke ("DisableMagnet", 18);
		} 
		else {
			Invoke ("DisableMagnet", 7);
		}
	}




	void DisableMagnet ()
	{
		PowerUpGenerator.instance.isPowerOnScreen = false;
		for (int i = 0; i < PlayerScript.instance.magnetObject.Length; i++) {
			PlayerScript.instance.magnetObject[i].SetActive(false);
		}
		PlayerAnimationController.instance.OnMagnetDisable ();
		isMagnetEnabled = false;
	}
}
