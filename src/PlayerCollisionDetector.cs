/*
 * Reacts to the player's trigger contacts by tag. Obstacles end the game unless a jetpack protects
 * the player, or a roll for large barricades. Pickups start powers, coins are counted and returned
 * to their pool, and platform ends recycle the track. The double-coin, shoe and magnet powers
 * share one bar, doubleCoinSlider, whose x scale shrinks every frame in Update at a rate picked by
 * the upgrade level stored in PlayerPrefs. Each power ends when the bar reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerCollisionDetector : MonoBehaviour {

	public static PlayerCollisionDetector instance;
	public ParticleEmitter coinPfx;
	public GameObject coinSliderParent;
	public GameObject doubleCoinSlider;
	public bool doubleCoin;
	public GameObject coinPool;
	public GameObject doublecoinPool;
	public float barScaleTime;
	public GameObject[] shoes;
	bool shoesBoolean;
	public bool isMagent;
	public GameObject saveMe;
	public AudioSource hitSound;

	/// <summary>
	/// The coin groups hidden by the double-coin pickup, kept so the same ones can be shown again
	/// when it ends.
	/// </summary>
	public GameObject[] SingleCoins;

	// Use this for initialization
	public void Awake () 
	{

		instance = this;

	}

	public void Start()
	{
		// Only the single-coin pool is shown until a double-coin pickup swaps them.
		doublecoinPool.SetActive (false);
	}

	void Update ()
	{
		// Starts a new DetectCollision every frame while either SaveMe button flag reads true.
		if (saveMe.GetComponent<SaveMe> ().pressDiamondButton || saveMe.GetComponent<SaveMe> ().pressVideoButton) {
			VideoButtonPressed ();
		}

	// Levels 1 to 5 drain 0.09 down to 0.05 per second, so from the reset width of 0.8 the power
	// lasts 0.8 / 0.09 ≈ 8.9 seconds at level 1 and 16 seconds at level 5. With the GUI flag
	// false, barScaleTime is used instead.
	if(PlayerPrefs.GetInt("doublecointime") == 1 && doubleCoin)
		{
			Debug.Log("buying double coins1.....");
		    doubleCoinSlider.transform.localScale -= new Vector3 ((0.09f) * Time.deltaTime, 0, 0);
		}
		else if(PlayerPrefs.GetInt("doublecointime") == 2 && doubleCoin)
		{
			Debug.Log("buying double coins2.....");
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.08f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doublecointime") == 3 && doubleCoin)
		{
			Debug.Log("buying double coins3.....");
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.07f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doublecointime") == 4 && doubleCoin) 
		{
			Debug.Log("buying double coins.....");
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.06f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doublecointime") == 5 && doubleCoin) {
			Debug.Log("buying double coins.....");
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.05f) * Time.deltaTime, 0, 0);
		}
		else if (GamePlayGUI.instance.doublecointime == false && doubleCoin) {
			doubleCoinSlider.transform.localScale -= new Vector3 ((barScaleTime) * Time.deltaTime, 0, 0);
		}
		// Game over hides both bars and clears the flag, making it a one-shot signal.
		if (GameManager.instance.gameoverboolean == true) {
			coinSliderParent.SetActive (false);
				doubleCoinSlider.SetActive (false);
			GameManager.instance.gameoverboolean = false;
		}
		// Checked whether or not double coins are active. It resets the bar to 0.8 and swaps the
		// single-coin pool back in, with the coin groups that the pickup hid.
		if (doubleCoinSlider.transform.localScale.x <= 0f)
				{
			doubleCoin = false;
					coinSliderParent.SetActive(false);
					doubleCoinSlider.SetActive(false);
					doubleCoinSlider.transform.localScale = new Vector3(0.8f , 0.7f, 0.4f);
					for(int i = 0; i < SingleCoins.Length; i++)
					{
					    SingleCoins[i].SetActive (true);
					}
					
					coinPool.SetActive(true);
					doublecoinPool.SetActive(false);
				}
				
		

		// The shoe power drains the same bar at the same per-level rates. Two active powers each
		// subtract every frame, so together they empty it sooner.
		if (PlayerPrefs.GetInt ("doubleShoetime")== 1 && shoesBoolean) {
		    
		    doubleCoinSlider.transform.localScale -= new Vector3 ((0.09f) * Time.deltaTime, 0, 0);
		}
		else if(PlayerPrefs.GetInt ("doubleShoetime")== 2 && shoesBoolean)
				{
					doubleCoinSlider.transform.localScale -= new Vector3 ((0.08f) * Time.deltaTime, 0, 0);
				}
		else if (PlayerPrefs.GetInt ("doubleShoetime") == 3 && shoesBoolean) {
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.07f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doubleShoetime") == 4 && shoesBoolean) {
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.06f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doubleShoetime") == 5 && shoesBoolean) {
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.05f) * Time.deltaTime, 0, 0);
		}
		else if (GamePlayGUI.instance.doubleShoetime == false && shoesBoolean) {
			doubleCoinSlider.transform.localScale -= new Vector3 ((barScaleTime) * Time.deltaTime, 0, 0);
		}
		if (shoesBoolean) {
			if (doubleCoinSlider.transform.localScale.x <= 0f)
					{
						coinSliderParent.SetActive(false);
						doubleCoinSlider.SetActive(false);

						shoes[0].SetActive(false);
						shoes[1].SetActive(false);
						// Restores the normal jump height that the Shoe pickup raised to 50.
						GameManager.instance.jumpHeight = 40f;

						doubleCoinSlider.transform.localScale = new Vector3(0.8f , 0.7f, 0.4f);
						shoesBoolean = false;
					}
		}

		if (PlayerPrefs.GetInt ("doubleMagnettime") == 1 && isMagent) {
			
			// While the magnet is on, powerDuration is rewritten every frame from the level: 10,
			// 12, 14, 16 or 18. When no level applies and the GUI flag is false it is 7, and the
			// bar drains at 0.1 per second, which takes 8 seconds from 0.8.
			GameManager.instance.powerDuration = 10;
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.09f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 2 && isMagent) {
			GameManager.instance.powerDuration = 12;
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.08f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 3 && isMagent) {
			GameManager.instance.powerDuration = 14;
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.07f) * Time.deltaTime, 0, 0);
		}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 4 && isMagent) {
			GameManager.instance.powerDuration = 16;
			doubleCoinSlider.transform.localScale -= new Vector3 ((0.06f) * Time.deltaTime, 0, 0);
				}
		else if (PlayerPrefs.GetInt ("doubleMagnettime") == 5 && isMagent) {
			GameManager.instance.powerDuration = 18;
					doubleCoinSlider.transform.localScale -= new Vector3 ((0.05f) * Time.deltaTime, 0, 0);
				} 
		else if (GamePlayGUI.instance.doubleMagnettime == false && isMagent) {
			GameManager.instance.powerDuration = 7;
					doubleCoinSlider.transform.localScale -= new Vector3 ((0.1f) * Time.deltaTime, 0, 0);
				}
				if (isMagent) {
			if (doubleCoinSlider.transform.localScale.x <= 0f)
					{
						coinSliderParent.SetActive(false);
						doubleCoinSlider.SetActive(false);
						doubleCoinSlider.transform.localScale = new Vector3(0.8f , 0.7f, 0.4f);
						isMagent = false;
					}
		}
	}
	void OnTriggerEnter (Collider other)
	{
		// The tag decides the response, and any tag not listed does nothing.
		switch (other.tag) 
		{
		case "Side Collider":
			Debug.Log("side colllider...");
			hitSound.Play();
			// Bounces the player back to the lane they left, using the previousLane saved by the
			// swipe handlers.
			PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
			PlayerEnemyController.Static.currentEnemyState = PlayerEnemyController.PlayerEnemyStates.movingBack;
			break;
			
		
		case "SmallBarigade":
		// The hit sound plays even when a jetpack saves the player.
		hitSound.Play();
			if(!PlayerPowerManager.instance.isJetpackEnabled)
			{
				GameManager.instance.GameIsOver();
				for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
					
					PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("DeathOne");
				}
				
			}
			
			break;
			
			
		case "LargeBarigade":
		hitSound.Play();
			// A large barricade can also be passed by rolling: DownSwiped sets isRolling, and it
			// is cleared 0.7 seconds later when the run animation resumes.
			if(!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isRolling)
			{
				GameManager.instance.GameIsOver();
				for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
					
					PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("DeathTwo");
				}
				
			}
			
			break;	
			
			
		case "Train":
		hitSound.Play();
			if(!PlayerPowerManager.instance.isJetpackEnabled)
			{
				GameManager.instance.GameIsOver();
				for (int i = 0; i < PlayerScript.instance.playerFBX.Length; i++) {
					
					PlayerScript.instance.playerFBX [i].GetComponent<Animator> ().Play ("DeathTwo");
				}
				
			}
			
			break;  
		    
		case "MagnetPower":
			isMagent = true;
			SoundFxManager.instance.powerupSound.Play();
			coinSliderParent.SetActive(true);
			doubleCoinSlider.SetActive(true);
			PlayerPowerManager.instance.EnableMagnet();
			// Magnet and jetpack pickups are destroyed, while shoe and double-coin pickups are
			// only deactivated.
			Destroy(other.gameObject);
			
			break;
			
		case "JatPackPower":
			SoundFxManager.instance.powerupSound.Play();
			PlayerPowerManager.instance.EnableJetPack();
			
			Destroy(other.gameObject);
			
			break;
			
		case "Coin":
		    GamePlayGUI.instance.OnCoinCollected();
			SoundFxManager.instance.coinCollectSound.Play();
			// Emission is switched off again 0.005 seconds later, which gives a short burst.
			coinPfx.emit = true;
			Invoke("StopCoinPfxEmition",0.005f);
			// Deactivating the coin hands it back to its pool, which reuses inactive objects.
			other.gameObject.SetActive(false);

			break;
		case "dCoins":
			GamePlayGUI.instance.OnDoubleCoinCollected();
			SoundFxManager.instance.coinCollectSound.Play();
			coinPfx.emit = true;
			Invoke("StopCoinPfxEmition",0.005f);
			other.gameObject.SetActive(false);
			
			break;
		  

		case "trainMove":
				other.gameObject.GetComponent<movetrain>().moveit = true;

			break;
		case "PlatformEnd":
			// The platform is behind the player: it goes on to the track's end.
			PlatformManager.instance.RePosition (other.transform.parent);
			break;
		case "DoublyCoins":
			SoundFxManager.instance.powerupSound.Play();
			Debug.Log("generating double coinsss");
			coinSliderParent.SetActive(true);
			doubleCoinSlider.SetActive(true);
			other.gameObject.SetActive (false);
			doubleCoin = true;

		    // FindGameObjectsWithTag returns only active objects, so exactly the groups hidden
		    // here are stored for the end check to show again.
		    SingleCoins = GameObject.FindGameObjectsWithTag("CoinGroup");
			for(int i = 0; i < SingleCoins.Length; i++)
			{
				SingleCoins[i].SetActive (false);
			}
			
			// Hides the single-coin pool object and shows the double-coin one until the bar
			// empties.
			coinPool.SetActive(false);
			doublecoinPool.SetActive(true);
			break;
		case "Shoe":
			coinSliderParent.SetActive(true);
			doubleCoinSlider.SetActive(true);
			// Assumes at least two shoe objects.
			shoes[0].SetActive(true);
			shoes[1].SetActive(true);
			GameManager.instance.jumpHeight = 50f;
			other.gameObject.SetActive(false);
			shoesBoolean = true;
			break;
		}
		
	}
	
	void StopCoinPfxEmition()
	{
		coinPfx.emit = false;
	}

	public void VideoButtonPressed()
	{
		StartCoroutine (DetectCollision ());
	}

	/// <summary>
	/// Restores the controller's collision detection two seconds after a revive button, then clears
	/// the video flag.
	/// </summary>
	public IEnumerator DetectCollision()
	{
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<CharacterController> ().detectCollisions = true;
		SaveMe.instance.pressVideoButton = false;
	}
   
       
}
