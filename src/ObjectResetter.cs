/*
 * Puts its object back at the position and rotation it had at Awake once a requested delay has
 * passed; DelayedReset arms the timer and Update fires it once.
 */
using UnityEngine;

public class ObjectResetter : MonoBehaviour {

	private Vector3 originalPosition;
	private Quaternion originalRotation;
	private float resetTime = -1;

	void Awake(){

		originalPosition = transform.position;
		originalRotation = transform.rotation;
	}

	public void DelayedReset(float delay){

		resetTime = Time.time + delay;
	}

	void Update(){

		if (resetTime >= 0 && Time.time >= resetTime) {
			transform.position = originalPosition;
			transform.rotation = originalRotation;
			resetTime = -1;
		}
	}
}
