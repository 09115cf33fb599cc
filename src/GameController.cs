/*
 * Runs a level as a three-state machine held in the GameState string: "Title", "Play" and
 * "GameOver". Starting a game reloads the scene with the stored "Restart" flag set to 1, so Start
 * calls ResetGame. Otherwise the car, controls, paths and AI cars stay off behind the title
 * screen. CollisionDetect calls GameOver or Timeover, which record the scores and show the
 * GameOver screen, and OnGUI draws every screen in a 2048×1536 design layout.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	//Menu Variables
	public Texture2D BGtexture;
	public GameObject Car;
	public GameObject CarControls;
	public GameObject gamecontroller2;
	public GameObject AIcar1;
	public GameObject AIcar2;
	public GameObject AIcar3;
	public GameObject path1;
	public GameObject path2;
	public GameObject path3;
	public GUIStyle plybtnstyle;
	public GUIStyle MoreGamebtnstyle;
	public GUIStyle SoundBtnstyle;
	public GUIStyle SoundBtnstyle2;
	public AudioClip Buttonclicksound;
	public bool sound;
	public float originalWidth = 2048F;
	public float originalHeight = 1536F;
	private Vector3 scale;
	public string GameState;
	public AudioClip CrashSound;
	public GUIStyle scorestyle;
	public GUIStyle scorestyle2;
	public GUIStyle playagainbutton;
	public GUIStyle gamecenterbutton;
	public GUIStyle homebutton;
	public GUIStyle freegames;
	public int score;
	public int highscore;
	public Texture darkTex;
	public CarController carscript;
	public bool PaidVersion;
	public int x1;
	public int y1;



	void Awake(){

		// Caps rendering at 60 frames per second before any Start runs.
		Application.targetFrameRate = 60;
	}

	void Start(){ 

		// Sound counts as on only when the stored value is exactly 1. Music starts only in scene
		// index 1.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			if(Application.loadedLevel == 1){

				AdsControl.Instance.lvl1music.Play ();}
			sound = true;
				} else {

			AdsControl.Instance.lvl1music.Pause ();
						sound = false;
				}
			
		// A "Restart" of 1 means the load came from a play button, and it is cleared right after
		// ResetGame so a later plain load shows the title.
		if (PlayerPrefs.HasKey ("Restart")) {
			if(PlayerPrefs.GetInt ("Restart") == 0){
				GameState = "Title";
				CarControls.SetActive (false);
				path1.SetActive (false);
				path2.SetActive (false);
				path3.SetActive (false);
				AIcar1.SetActive (false);
				AIcar2.SetActive (false);
				AIcar3.SetActive (false);
				gamecontroller2.SetActive (false);
				Car.SetActive (false);
			
			}else{
				ResetGame();
				PlayerPrefs.SetInt("Restart",0);
				return;
			}
				
		}else{
			GameState = "Title";
			CarControls.SetActive (false);
			path1.SetActive (false);
			path2.SetActive (false);
			path3.SetActive (false);
			AIcar1.SetActive (false);
			AIcar2.SetActive (false);
			AIcar3.SetActive (false);
			gamecontroller2.SetActive (false);
			Car.SetActive (false);
		
		}
			
	}

	void OnGUI(){

		// Every rect below is in design units. On a 1024×768 screen both scales are 0.5, so x 1024
		// lands at pixel 512.
		scale.x = Screen.width/originalWidth; // calculate hor scale

		scale.y = Screen.height/originalHeight; // calculate vert scale

		scale.z = 1;

		var svMat = GUI.matrix; // save current matrix

		// substitute matrix - only scale is altered from standard

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);



		if (GameState == "Title") {


			GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), BGtexture);
			// Play does not start directly: it sets Restart to 1 and reloads this scene, so Start
			// takes the ResetGame branch.
			if(GUI.Button (new Rect(1024,270+698,810,270),"",plybtnstyle)){
				AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
				PlayerPrefs.SetInt("Restart",1);
				Application.LoadLevel(Application.loadedLevel);
			}

			if(!PaidVersion)
					if(GUI.Button (new Rect(1024,270+928,810,270),"",MoreGamebtnstyle)){
						AdsControl.Instance.showAds();
						AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
					}
			if(sound){
				if(GUI.Button (new Rect(200,1248,200,200),"",SoundBtnstyle)){
					AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
					sound = false;
					PlayerPrefs.SetInt("sound",0);
					AdsControl.Instance.lvl1music.Pause();
				}
			}else{
				if(GUI.Button (new Rect(200,1248,200,200),"",SoundBtnstyle2)){
					sound = true;
					AdsControl.Instance.lvl1music.Play();
					AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
					PlayerPrefs.SetInt("sound",1);

				}
			}

		}else if(GameState == "GameOver"){

			GUI.DrawTexture (new Rect (0, 0, originalWidth, originalHeight), darkTex);

			// Positions are measured back from the design size; for example, 2048 - 1184 puts
			// "Game Over" at x 864.
			GUI.Label (new Rect (originalWidth -1184, originalHeight - 1408,960,320), "Game Over",scorestyle);

			GUI.Label (new Rect (originalWidth -1592, originalHeight - 982,960,320), "Highscore :",scorestyle);
			GUI.Label (new Rect (originalWidth -1600, originalHeight - 758,960,320), "Score :",scorestyle);

			GUI.Label (new Rect (originalWidth -678,originalHeight - 972,960,320), highscore.ToString(),scorestyle);
			GUI.Label (new Rect (originalWidth -678,originalHeight - 758,960,320), score.ToString(),scorestyle);

			// Home only changes state, with no reload, so the car and AI objects keep their active
			// state.
			if(GUI.Button(new Rect(originalWidth -1944,originalHeight- 256,288,224),"",homebutton)){
				AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
				GameState = "Title";
			}


			// Play again loads scene index 0, not necessarily the current scene, with Restart set
			// to 1.
			if(GUI.Button(new Rect(originalWidth - 870,originalHeight - 400,640,224),"",playagainbutton)){
				AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
				PlayerPrefs.SetInt("Restart",1);
				Application.LoadLevel(0);
				
				
			}

			if(!PaidVersion)
					if(GUI.Button(new Rect(originalWidth -1638,originalHeight - 400,640,224),"", freegames)){
						AudioSource.PlayClipAtPoint(Buttonclicksound, transform.position);
						AdsControl.Instance.showAds();

					}

		}

		GUI.depth = 0;
		// During play the live car score is truncated to an int and drawn at x1, y1 back from the
		// design edges.
		if (GameState == "Play") {
			GUI.Label (new Rect (originalWidth -x1, originalHeight-y1, 100, 100), ((int)carscript.score).ToString (), scorestyle2);

		}

		// restore matrix before returning
		GUI.matrix = svMat;

	}
	/// <summary>
	/// Switches on everything Start left off, resets the car after 0.1 seconds, zeroes its score
	/// and enters Play.
	/// </summary>
	void ResetGame(){

				AdsControl.Instance.cacheAds ();
				Car.GetComponent<ObjectResetter> ().DelayedReset (.1f);
				Car.SetActive (true);
		CarControls.SetActive (true);
				path1.SetActive (true);
				path2.SetActive (true);
				path3.SetActive (true);
				AIcar1.SetActive (true);
				AIcar2.SetActive (true);
				AIcar3.SetActive (true);
				gamecontroller2.SetActive (true);
				GameState = "Play";
				Car.GetComponent<CarController>().score = 0;
				

	}

	/// <summary>
	/// The crash path plays the crash sound, then shares the time-out ending.
	/// </summary>
	public void GameOver(){
		//do death stuff;
		AudioSource.PlayClipAtPoint(CrashSound,transform.position);
		Timeover ();

	}

	public void Timeover(){
		// Once GameState is GameOver, later calls do nothing.
		if (GameState == "Play") {
						score = Mathf.RoundToInt (Car.GetComponent<CarController> ().score);
			
						// If no high score is stored, or the stored one is lower, the score
						// replaces it. With a stored 120, a score of 150 saves 150, while a score
						// of 90 keeps 120.
						if ((PlayerPrefs.HasKey ("HighScore") && (PlayerPrefs.GetInt ("HighScore") < score)) || !PlayerPrefs.HasKey ("HighScore")) {
								PlayerPrefs.SetInt ("HighScore", score);
								highscore = score;
						} else {
								highscore = PlayerPrefs.GetInt ("HighScore");
						}

						// Only the controls and the second controller are switched off, so the car
						// and AI cars stay active behind the GameOver screen.
						CarControls.SetActive (false);
						gamecontroller2.SetActive (false);
						GameState = "GameOver";
						AdsControl.Instance.showAds();
				}

	}









}
