/*
 * Reuses inactive copies of one prefab: it hands out the first inactive copy, or makes a new one
 * under this object and keeps it.
 */
using UnityEngine;
using System.Collections;

public class ObjectPooling : MonoBehaviour {

	public GameObject objectToPool;

	internal ArrayList objectArrayList;

	// Use this for initialization
	void Awake () {

		objectArrayList = new ArrayList ();
	}
	
	
	internal GameObject GetObject()
	{
		GameObject tempObject = null;

		// A reused object is returned still inactive, so repeat calls return the same one until
		// the caller activates it.
		for (int i = 0; i < objectArrayList.Count; i++) {

			if (!((GameObject)objectArrayList [i]).activeSelf) {

				tempObject = (GameObject) objectArrayList [i];
				break;
			}
		}

		if (tempObject != null) {

			return tempObject;

		} else {

			tempObject = Instantiate (objectToPool, Vector3.zero, Quaternion.identity);
			tempObject.transform.parent = transform;
			objectArrayList.Add (tempObject);
			return tempObject;
		}
	}
}
