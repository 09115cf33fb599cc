using UnityEngine;

public class MotorGUI : MonoBehaviour {

	public bool gameover;
	public float timeLimit = 60F;
	public float timeLeft;

	void Start(){

		timeLeft = timeLimit;
		PlayerPrefs.SetInt("Outoftime",0);
	}

	void Update(){

		// A crash or a time-out stops the clock.
		if (gameover)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
			PlayerPrefs.SetInt("Outoftime",1);
	}
}
