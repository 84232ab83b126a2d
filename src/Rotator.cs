/*
 * Spins the object one degree per frame about its local up axis.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
		transform.Rotate(Vector3.up, 1);
	}
}
