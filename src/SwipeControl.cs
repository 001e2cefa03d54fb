using UnityEngine;

/// <summary>
/// Turns a touch, pressed at one point and released at another, into the player's swipe. The
/// longer of the two moves decides the direction; a move shorter than minSwipeDistance is a tap.
/// </summary>
public class SwipeControl : MonoBehaviour {

	public float minSwipeDistance = 50f;

	Vector3 pressedAt;

	void Update () {
		if (Input.GetMouseButtonDown (0))
			pressedAt = Input.mousePosition;

		if (!Input.GetMouseButtonUp (0))
			return;

		Vector3 move = Input.mousePosition - pressedAt;
		if (Mathf.Max (Mathf.Abs (move.x), Mathf.Abs (move.y)) < minSwipeDistance)
			return;

		if (Mathf.Abs (move.x) > Mathf.Abs (move.y)) {
			if (move.x > 0)
				PlayerScript.instance.RightSwiped ();
			else
				PlayerScript.instance.LeftSwiped ();
		} else if (move.y > 0) {
			PlayerScript.instance.UpSwiped ();
		} else {
			PlayerScript.instance.DownSwiped ();
		}
	}
}
