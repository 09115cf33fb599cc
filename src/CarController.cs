using UnityEngine;

public class CarController : MonoBehaviour {

	// The distance driven in this run.
	public float score;

	void Update(){

		score += rigidbody.velocity.magnitude * Time.deltaTime;
	}
}
