/*
 * Builds the track from random platform prefabs laid end to end, each placed at the previous one's
 * Spwan Point child, and moves passed platforms to the front. Every placed platform gets blocks
 * from BlockManager, and a moved one may also get a power-up.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoBehaviour {
	public Vector3 startPos;
	public GameObject[] platform;
	internal Vector3 spawnPoint; 


	public  ArrayList platformArrayList;
	int Count;
    public int minNoOfPlatform = 4;

	public static PlatformManager instance;

	void Awake() {
		instance = this;
	}
	void Start () {
		platformArrayList = new ArrayList ();
		spawnPoint = startPos;
		StartCoroutine (GenerateInitialPlatforms ());
	}
	
	IEnumerator GenerateInitialPlatforms()
	{
		for (int i = 0; i < minNoOfPlatform; i++) {
			
			int rand = Random.Range(0,platform.Length);
			Count = Count + 1;
			GameObject temp = Instantiate (platform [rand], spawnPoint, Quaternion.identity);
			spawnPoint = temp.transform.FindChild ("Spwan Point").position ;
			
			platformArrayList.Add (temp);
			
			BlockManager.instance.GenerateBlock (temp.transform.position);
			
			yield return new WaitForSeconds(0.1f);
			
			
		}
		
	}

	internal void RePosition (Transform temp)
	{
		Debug.Log ("reposition.......");
		// spawnPoint always holds the far end of the newest platform, so the moved one lands after
		// it.
		temp.position = spawnPoint;
		spawnPoint = temp.FindChild ("Spwan Point").position;
		BlockManager.instance.GenerateBlock (temp.transform.position);
		PowerUpGenerator.instance.GenerateRandomPower (spawnPoint);
	}





	

}
