/*
 * Places rows of double coins along a block's three lanes once, at start, using the lane layout of
 * the BlockScript on the same object. A slot marked Coins or Barigade gets a row of three at even
 * odds, and each spot is one object taken from the double-coin pool and activated.
 */
using UnityEngine;

public class GenerateDoubleCoinsInBlock : MonoBehaviour {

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
		
		for (int i = 0; i < myBlockScript.leftLaneItem.Length; i++) {
			if(leftLaneItem[i] == ItemType.Coins || leftLaneItem[i] == ItemType.Barigade)
			{
				
				GenerateCoins (0, i);
				
			}
			if(centerLaneItem[i] == ItemType.Coins || centerLaneItem[i] == ItemType.Barigade)
			{
				
				GenerateCoins (1, i);
				
			}
			if(rightLaneItem[i] == ItemType.Coins || rightLaneItem[i] == ItemType.Barigade)
			{
				
				GenerateCoins (2, i);
				
			}
		}
	}
	
	void GenerateCoins(int laneIndex , int positionIndex)
	{
		
		// Random.value spans 0 to 1, so about half of the eligible slots stay empty.
		if (Random.value < 0.5f) {
			return;
		}
		
		float xPos = GameManager.instance.lanePositions [laneIndex];
		
		float yPos = 0f;
		
		float zPos = 0f;
		
		for (int i = 0; i < noOfCoinInOneRow; i++) {
			// zPos is rebuilt from the block's z on each pass and then offset by i gaps, so the
			// three spots lie gapBetweenCoins apart.
			zPos = transform.position.z + positionIndex * 
				myBlockScript.trainLength + myBlockScript.initialTrainGap + 3.0f;
			zPos += i * GameManager.instance.gapBetweenCoins;

			GameObject doubleCoin = ObjectPoolingManager.instance.doublecoins.GetObject ();
			doubleCoin.transform.position = new Vector3 (xPos, yPos, zPos);
			doubleCoin.SetActive (true);
		}
	}
	

}
