/*
 * Spawns one random power-up at a time, in a random lane 10 units past the given point.
 * isPowerOnScreen blocks further spawns until a jetpack or magnet ends.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour {

	public static PowerUpGenerator instance;

	public GameObject[] powerUps;

	internal bool isPowerOnScreen;

	// Use this for initialization
	void Awake () {
	
	   instance = this;
	}
	
	internal void  GenerateRandomPower(Vector3 pos) 
	{
		Debug.Log("power up generated.....");
		if (isPowerOnScreen) {
			return;
		}
		
		isPowerOnScreen = true;
		pos.x = GameManager.instance.lanePositions [Random.Range (0, 3)];
		Instantiate (powerUps [Random.Range (0, powerUps.Length)], pos + new Vector3 (0,0,10), Quaternion.identity);
	}
}
