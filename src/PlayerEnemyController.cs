using UnityEngine;

/// <summary>
/// The chaser behind the player. A side hit sets movingBack: the chaser is brought up close, then
/// falls back to its usual distance.
/// </summary>
public class PlayerEnemyController : MonoBehaviour {

	public static PlayerEnemyController Static;

	public enum PlayerEnemyStates { following, movingBack }

	internal PlayerEnemyStates currentEnemyState;

	public float usualDistance = 15f;
	public float closeDistance = 3f;
	public float fallBackSpeed = 2f;

	internal float distance;

	void Awake () {

		Static = this;
	}

	void Start () {
		distance = usualDistance;
	}

	void Update () {
		if (currentEnemyState == PlayerEnemyStates.movingBack) {
			if (distance == usualDistance)
				distance = closeDistance;
			distance = Mathf.Clamp (distance + fallBackSpeed * Time.deltaTime, closeDistance, usualDistance);
			if (distance == usualDistance)
				currentEnemyState = PlayerEnemyStates.following;
		}

		Vector3 player = PlayerScript.instance.transform.position;
		transform.position = new Vector3 (player.x, 0f, player.z - distance);
	}
}
