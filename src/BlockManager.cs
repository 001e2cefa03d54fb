using UnityEngine;

public class BlockManager : MonoBehaviour {

	public static BlockManager instance;

	public GameObject[] blocks;

	void Awake () {

		instance = this;
	}

	/// <summary>
	/// Fills the platform at pos with one of the block prefabs, at random.
	/// </summary>
	internal void GenerateBlock (Vector3 pos)
	{
		Instantiate (blocks [Random.Range (0, blocks.Length)], pos, Quaternion.identity);
	}
}
