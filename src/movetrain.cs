using UnityEngine;

/// <summary>
/// A moving train: once moveit is set, it runs toward the player (down z) at speed.
/// </summary>
public class movetrain : MonoBehaviour {

	public bool moveit;
	public float speed = 30f;

	void Update () {
		if (moveit)
			transform.position -= new Vector3 (0f, 0f, speed * Time.deltaTime);
	}
}
