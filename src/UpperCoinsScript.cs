using UnityEngine;
using System.Collections;

public class UpperCoinsScript : MonoBehaviour {

	public static UpperCoinsScript instance;

	public float distanceAhead = 60f;
	public float timeBetweenCoins = 0.2f;

	void Awake () {

		instance = this;
	}

	/// <summary>
	/// While the jetpack is on, lays a coin at jetPackHeight, distanceAhead in front of the player
	/// in its lane, every timeBetweenCoins.
	/// </summary>
	public IEnumerator CreateJetpackCoins ()
	{
		while (PlayerPowerManager.instance.isJetpackEnabled) {
			GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject ();
			coin.transform.position = new Vector3 (GameManager.instance.lanePositions [PlayerScript.instance.currentLane],
			                                       GameManager.instance.jetPackHeight, PlayerScript.instance.transform.position.z + distanceAhead);
			coin.SetActive (true);
			yield return new WaitForSeconds (timeBetweenCoins);
		}
	}
}
