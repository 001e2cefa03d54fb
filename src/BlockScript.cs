using UnityEngine;

/// <summary>
/// A block's lane layout: slot i of a lane starts at z + i * trainLength + initialTrainGap. On
/// Start, each slot's obstacle is taken from its pool and placed at the slot's start.
/// </summary>
public class BlockScript : MonoBehaviour {

	public ItemType[] leftLaneItem;
	public ItemType[] centerLaneItem;
	public ItemType[] rightLaneItem;
	public float trainLength;
	public float initialTrainGap;

	void Start () {
		PlaceObstacles (0, leftLaneItem);
		PlaceObstacles (1, centerLaneItem);
		PlaceObstacles (2, rightLaneItem);
	}

	void PlaceObstacles (int laneIndex, ItemType[] laneItem)
	{
		ObjectPoolingManager pools = ObjectPoolingManager.instance;
		// Indexed by ItemType; a coins slot has no obstacle.
		ObjectPooling[] pool = { null, pools.smallBarigadePool, pools.largeBarigadePool, pools.redTrainPool, pools.greenTrainPool,
			pools.slantTrainPool, pools.movingTrainPool, pools.smallMovingTrain };

		for (int i = 0; i < laneItem.Length; i++) {
			if (laneItem [i] == ItemType.Coins)
				continue;

			GameObject obstacle = pool [(int)laneItem [i]].GetObject ();
			obstacle.transform.position = new Vector3 (GameManager.instance.lanePositions [laneIndex], 0f,
			                                           transform.position.z + i * trainLength + initialTrainGap);
			obstacle.SetActive (true);
		}
	}
}
