/*
 * Drives the runner with a CharacterController. On each playing frame it rebuilds the forward move
 * while grounded, applies gravity unless a jetpack is on, slides toward the current lane's x from
 * GameManager, and clamps height between 0 and jetPackHeight. The swipe handlers change lanes 0 to
 * 2, jump or roll, and share jumpJustPressed, gravity and hasJumpedFromGround with Update to
 * settle jumps and landings.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {

	public static PlayerScript instance;
	Transform myTransform;


	public GameObject[] playerFBX;
	public GameObject[] magnetObject;
	public GameObject[] jetPackObject;
	public CharacterController controller;

	public float speed ;
	public bool isGrounded;

	Vector3 moveDirection = Vector3.zero;

	internal int currentLane = 1;
	internal int previousLane; // store previous lane . used to set player back to previous lane in case of side barfier collision

	internal float baseHeight;

	internal int isJetPackActive;


	internal bool isRolling;

	public float yPos;

		float gravity;

	internal float speedBoostDueToJetPack = 1f;

	internal bool hasJumpedFromGround;

	// Use this for initialization


	void Awake () {
	
		instance = this;

		myTransform = transform;
	}
	void Start () {
		// jetPackObject is indexed by magnetObject's length, so it must be at least as long.
		for (int i = 0; i < magnetObject.Length; i++) {
			magnetObject[i].SetActive(false);
			jetPackObject[i].SetActive(false);
		}
		
		previousLane = currentLane;
		gravity = GameManager.instance.gravity;
		speed = GameManager.instance.playerStartSpeed;

		// Only indices 0 to 3 show a model; any other value leaves all of them hidden.
		if (MyPlayerSelection.PlayerIndex == 0) 
		{
			playerFBX[0].SetActive(true);
		}
		else if (MyPlayerSelection.PlayerIndex == 1) 
		{
			playerFBX[1].SetActive(true);
		}
		else if (MyPlayerSelection.PlayerIndex == 2) 
		{
			playerFBX[2].SetActive(true);
		}
		else if (MyPlayerSelection.PlayerIndex == 3) 
		{
			playerFBX[3].SetActive(true);
		}
		           
		                                                                      
	
	}

	bool jumpJustPressed;
	// Update is called once per frame
	void Update () 
	{
		if (SaveMe.instance.pressDiamondButton) {
			pressDiamond ();
		}

		if(Game.gameState == Game.GameState.Playing)
			this.gameObject.transform.eulerAngles = new Vector3 (0f, 0f, 0);
		 
		if (Game.gameState != Game.GameState.Playing) 
			return;
	
		if (isGrounded)
		{
			// This uses last frame's isGrounded. Speed creeps toward 70 by 0.0001 of the gap on
			// each grounded frame, so 40 becomes 40.003.
			speed = Mathf.Lerp(speed , 70f , 0.0001f);
		}
		
		isGrounded = controller.isGrounded;
		
		if (controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled) {
	
			baseHeight = myTransform.position.y;
		}
		
		// The move is rebuilt only on the ground, so in the air the forward speed stays what it
		// was at take-off. jumpJustPressed skips the rebuild once, so a controller that still
		// reads grounded does not overwrite the y velocity that UpSwiped set.
		if (controller.isGrounded && !jumpJustPressed) {
			moveDirection = new Vector3 (0,(isJetPackActive * 0.4f) * speedBoostDueToJetPack, 1 * speedBoostDueToJetPack);
			moveDirection = myTransform.TransformDirection (moveDirection);
			moveDirection *= speed;
			
		}



		jumpJustPressed = false;
		
		if (!PlayerPowerManager.instance.isJetpackEnabled) {
			// Gravity builds up per second: with gravity 100 at 60 frames per second, y loses
			// about 1.67 each frame.
			moveDirection.y -= gravity * Time.deltaTime;
		
		}

		
		moveDirection.y = Mathf.Max (-80f, moveDirection.y);

		yPos = moveDirection.y;

		controller.Move (moveDirection * Time.deltaTime);
		
		myTransform.position = Vector3.MoveTowards (myTransform.position, 
		                                            new Vector3 (GameManager.instance.lanePositions [currentLane], myTransform.position.y, myTransform.position.z),
		                                            GameManager.instance.playerLeftRightSpeed * Time.deltaTime);
		
		
		myTransform.position = new Vector3(myTransform.position.x, Mathf.Clamp(myTransform.position.y, 0, 
		                                                                       GameManager.instance.jetPackHeight), myTransform.position.z);
		
		// On landing after a jump or jetpack, run resumes only if DownSwiped did not raise
		// gravity, since its own delayed call resumes run. Gravity is then restored.
		if (hasJumpedFromGround && controller.isGrounded) {
			print ("Has Touched Ground");
			hasJumpedFromGround= false;
			if (gravity == GameManager.instance.gravity) {
				PlayerAnimationController.instance.PlayRunAnimation ();
			} 
			
			PlayerPowerManager.instance.isJetPackJustTurnedOff = false;
			
			gravity = GameManager.instance.gravity;
		}
	}
	
	internal void UpSwiped()
	{
		if (!controller.isGrounded) 
			return;

		SoundFxManager.instance.jumpSound.Play ();
		
		jumpJustPressed = true;
		moveDirection.y = GameManager.instance.jumpHeight;
		// Cancels a pending run from a lane step so it cannot override Jump.
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");

		for( int i = 0; i < playerFBX.Length; i++)
			{
				                  
				playerFBX[i].GetComponent<Animator> ().Play ("Jump");
			}
		hasJumpedFromGround = true;
		
		
	}
	
	internal void DownSwiped()
	{
		SoundFxManager.instance.jumpSound.Play ();
		
		if (!controller.isGrounded) 
		{
			// In the air, a down swipe raises gravity to 1000 for a quick drop, and the landing
			// check restores it.
			gravity = 1000;
		}
		
		isRolling = true;
		for (int i = 0; i < playerFBX.Length; i++) {
			
			playerFBX[i].GetComponent<Animator> ().Play ("Roll");
		}
		PlayerAnimationController.instance.CancelInvoke ("PlayRunAnimation");
		// Run resumes 0.7 seconds later, which also clears isRolling.
		PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.7f);
		
	}
	
	
	internal void RightSwiped()
	{
		if (currentLane == 2)
			return;
		
		SoundFxManager.instance.jumpSound.Play ();
		
		previousLane = currentLane;
		currentLane++;
		
		// The step animation plays only on the ground, and the run animation follows 0.2 seconds
		// later.
		if (isGrounded)
		{
			for (int i = 0; i < playerFBX.Length; i++) {
				playerFBX [i].GetComponent<Animator> ().Play ("StepRight");
			}
			
			PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.2f);
			
		}
	}
	
	internal void LeftSwiped()
	{
		
		if (currentLane == 0)
			return;
		
		SoundFxManager.instance.jumpSound.Play ();
		
		previousLane = currentLane;
		currentLane--;
		
		
		if (isGrounded)
		{
			for (int i = 0; i < playerFBX.Length; i++) {
				playerFBX [i].GetComponent<Animator> ().Play ("StepLeft");
			}
			
			PlayerAnimationController.instance.Invoke ("PlayRunAnimation", 0.2f);
			
		}
	}

	void pressDiamond()
	{
		StartCoroutine (waitForPress ());
	}

	/// <summary>
	/// Clears SaveMe's diamond flag after two seconds.
	/// </summary>
	public IEnumerator waitForPress()
	{
		yield return new WaitForSeconds (2f);
		SaveMe.instance.pressDiamondButton = false;
	}
}
