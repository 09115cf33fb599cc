/*
 * Ends the run when the stored "Outoftime" flag becomes 1, or when the car hits a wall or the AI
 * car hard, and tells GameController and the meter.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour {

	private GameController gc;
	public bool gameover ;
	public MotorGUI meterscript;


	void Start(){

		gameover = false;

		gc = GameObject.Find("GameController").GetComponent<GameController>();

	}
	 void FixedUpdate(){

		if(PlayerPrefs.GetInt("Outoftime")==1 && !gameover){
			gc.Timeover();
			meterscript.gameover = true;
			gameover = true;
		}
	}

	void OnCollisionEnter(Collision collision) {

		if (collision.gameObject.tag =="Wall" || collision.gameObject.name == "AI Waypoint-Based Car") {
						// Only hits with relative speed above 8 end the game.
						if (collision.relativeVelocity.magnitude > 8) {
								Debug.Log (collision.relativeVelocity.magnitude);
								gc.GameOver ();
								meterscript.gameover = true;
						}
				}

	}
}
