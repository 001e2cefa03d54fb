/*
 * Copies GameManager's platformCurveAmount into _QOffset on the renderer's shared material at
 * start.
 */
using UnityEngine;

public class SetShaderOffsets : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GetComponent<Renderer> ().sharedMaterial.SetVector("_QOffset", GameManager.instance.platformCurveAmount );
	}
}
