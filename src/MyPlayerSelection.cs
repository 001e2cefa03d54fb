using UnityEngine;

/// <summary>
/// The character chosen on the character screen, which saves it as "PlayerIndex".
/// </summary>
public class MyPlayerSelection {

	public static int PlayerIndex {
		get { return PlayerPrefs.GetInt ("PlayerIndex"); }
	}
}
