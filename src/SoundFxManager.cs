/*
 * Exposes three sound sources through a static instance set in Awake.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance;

	public AudioSource powerupSound;
	public AudioSource coinCollectSound;
	public AudioSource jumpSound;

	void Awake () {

		instance = this;
	}
}
