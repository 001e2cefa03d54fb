using UnityEngine;

/// <summary>
/// The run's coin count, and which timed upgrades the shop has sold (level above 0).
/// </summary>
public class GamePlayGUI : MonoBehaviour {

	public static GamePlayGUI instance;

	public int coins;

	internal bool doublecointime;
	internal bool doubleShoetime;
	internal bool doubleMagnettime;

	void Awake () {

		instance = this;
		doublecointime = PlayerPrefs.GetInt ("doublecointime") > 0;
		doubleShoetime = PlayerPrefs.GetInt ("doubleShoetime") > 0;
		doubleMagnettime = PlayerPrefs.GetInt ("doubleMagnettime") > 0;
	}

	internal void OnCoinCollected ()
	{
		coins += 1;
	}

	internal void OnDoubleCoinCollected ()
	{
		coins += 2;
	}
}
