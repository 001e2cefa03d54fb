/*
 * Places coin rows along a block's three lanes once, at start, using the lane layout of the
 * BlockScript on the same object. Each slot marked Coins or Barigade gets a row of three spots at
 * even odds, and each spot is filled from both the coin pool and the double-coin pool.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour {

	BlockScript myBlockScript;
	ItemType[] leftLaneItem ;
	ItemType[] centerLaneItem ;
	ItemType[] rightLaneItem ;
	int noOfCoinInOneRow = 3;
	// Use this for initialization
	void Start () {
		myBlockScript = GetComponent<BlockScript> ();
		leftLaneItem = myBlockScript.leftLaneItem;
		centerLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;
		GenerateCoins ();
	}

	void GenerateCoins()
	{
		
		// The center and right arrays are indexed by the left lane's length, so they must be at
		// least as long.
		for (int i = 0; i < myBlockScript.leftLaneItem.Length; i++) {
			if(leftLaneItem[i] == ItemType.Coins || leftLaneItem[i] == ItemType.Barigade)
			{
			   
				GenerateCoins (0, i);
					
			}
			if(centerLaneItem[i] == ItemType.Coins || centerLaneItem [i] == ItemType.Barigade)
			{
				   
				GenerateCoins (1, i);
					
			}
			if(rightLaneItem[i] == ItemType.Coins || rightLaneItem [i] == ItemType.Barigade)
			{
			  
				GenerateCoins (2, i);
					
			}
		}
	}

	void GenerateCoins(int laneIndex , int positionIndex)
	{

		if (Random.value < 0.5f) {
			return;
		}

		float xPos = GameManager.instance.lanePositions [laneIndex];
		
		float yPos = 0f;

		float zPos = 0f;
		
		for (int i = 0; i < noOfCoinInOneRow; i++) {
			// Only trainLength is scaled by positionIndex. With block z 100, index 2, trainLength
			// 30 and initialTrainGap 10, the row starts at 100 + 60 + 10 + 3 = 173, and each later
			// spot adds gapBetweenCoins.
			zPos = transform.position.z + positionIndex * 
				myBlockScript.trainLength + myBlockScript.initialTrainGap + 3.0f;
			zPos += i * GameManager.instance.gapBetweenCoins;

			GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject ();
			coin.transform.position = new Vector3 (xPos, yPos, zPos);
			coin.SetActive (true);

			GameObject doubleCoin = ObjectPoolingManager.instance.doublecoins.GetObject ();
			doubleCoin.transform.position = new Vector3 (xPos, yPos, zPos);
			doubleCoin.SetActive (true);
		}
	}
}
