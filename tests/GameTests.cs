/*
 * Plays the game through Scene as a player would and checks the game's state, the prefs, the last
 * frame's drawing and what the stubs printed. The engine's state is static, so each test rebuilds
 * a level through Scene.Load, and the constructor, which xUnit runs for every test, wipes the
 * prefs and captures console output first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests never share the engine's static state at the same time.
public class GameTests {

	/// <summary>
	/// The stubs report sounds and ads only as console lines, so the tests search this text for
	/// them.
	/// </summary>
	StringWriter output = new StringWriter();

	public GameTests(){

		// Without this, a HighScore or sound pref set by an earlier test would change how the next
		// one starts.
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	static void Start(int width = 1024, int height = 768, int level = 0){

		Scene.Load(width, height, level);
		// This runs a single frame (0.02 × 60 rounds to 1), so every component has run Start and
		// the first screen has been drawn once.
		Scene.Command("wait 0.02");
	}

	static GameController Game(){

		return GameObject.Find("GameController").GetComponent<GameController>();
	}

	static void Play(){

		Start();
		// This is the click that the tests use for the title's Play button at 1024×768.
		Scene.Command("click 600 550");
	}

	static bool Drew(string what){

		// Matching "NAME (" keeps the label "2" from also matching "20 (...)".
		return GUI.drawn.Any(d => d.StartsWith(what + " ("));
	}

	// Car selection
	[Fact]
	public void RightArrowShowsTheNextCar(){

		// No frame runs before the click, so Start and the click both fall in the level's first
		// frame.
		Scene.Load(1024, 768, 0);
		// Measured from the top, y 68 is y 700 from the bottom, the centre height of the arrows.
		Scene.Command("click 924 68");
		Assert.Equal(1, CarParameters.carName);
		// The last argument compares to three decimal places.
		Assert.Equal(0.23f, GameObject.Find("Cube_TopSpeed").transform.localScale.x, 3);
		Assert.Equal("2.4", GameObject.Find("Text_NITROvalue").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ArrowsWrapBothWays(){

		Start();
		// Going left from car 0 wraps around to car 3.
		Scene.Command("click 100 68");
		Assert.Equal(3, CarParameters.carName);
		Assert.Equal("2.2", GameObject.Find("Text_TopSpeedvalue").GetComponent<TextMesh>().text);
		Scene.Command("click 924 68");
		Assert.Equal(0, CarParameters.carName);
	}

	// Title
	[Fact]
	public void FirstStartShowsTheTitle(){

		Start();
		Assert.Equal("Title", Game().GameState);
		Assert.True(Drew("Play") && Drew("More games"));
		// Build always creates the car and the AI cars, so a null here means they are inactive on
		// the title.
		Assert.Null(GameObject.Find("Car"));
		Assert.Null(GameObject.Find("AI Waypoint-Based Car"));
		Assert.False(Game().CarControls.activeSelf);
	}

	// Title buttons
	[Fact]
	public void PlayReloadsStraightIntoARun(){

		Play();
		Assert.Equal("Play", Game().GameState);
		Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
		// The click sound reaches the console through the stub's PlayClipAtPoint.
		Assert.Contains("sound: click", output.ToString());
	}

	[Fact]
	public void SoundButtonFlipsThePrefAndTheMusic(){

		PlayerPrefs.SetInt("sound", 1);
		// The music lives on AdsControl rather than on a level object, so its state carries across
		// level loads.
		Start(level: 1);
		Assert.True(AdsControl.Instance.lvl1music.isPlaying);
		Scene.Command("click 150 670");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(Game().sound);
		Assert.False(AdsControl.Instance.lvl1music.isPlaying);
		Scene.Command("click 150 670");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(AdsControl.Instance.lvl1music.isPlaying);
	}

	// Play
	[Fact]
	public void CarIsResetAndTheHudShowsTheDistance(){

		Play();
		var car = GameObject.Find("Car");
		// The move comes after Awake stored the start position (0, 0, 0), so only a reset can
		// bring x back to 0.
		car.transform.position = new Vector3(5, 0, 0);
		Scene.Command("speed 10");
		// 12 frames at speed 10 add about 2 to the distance, which the HUD is expected to draw as
		// "2".
		Scene.Command("wait 0.2");
		Assert.Equal(0, car.transform.position.x);
		Assert.Contains("ads: cached", output.ToString());
		Assert.True(Drew("2"));
	}

	// Crash
	[Fact]
	public void HitOnTheWallEndsTheRun(){

		Play();
		Scene.Command("crash 9 Wall");
		Assert.Equal("GameOver", Game().GameState);
		Assert.Contains("sound: crash", output.ToString());
	}

	[Fact]
	public void OnlyHitsAbove8Count(){

		Play();
		Scene.Command("crash 8 Wall");
		Assert.Equal("Play", Game().GameState);
		Scene.Command("crash 9 AI Waypoint-Based Car");
		Assert.Equal("GameOver", Game().GameState);
	}

	// Out of time
	[Fact]
	public void RunEndsOnceWhenTheTimeIsUp(){

		Play();
		// 59 s is 3540 frames, still under the 60 s limit; the next 2 s pass it.
		Scene.Command("wait 59");
		Assert.Equal("Play", Game().GameState);
		Scene.Command("wait 2");
		Assert.Equal("GameOver", Game().GameState);
		Scene.Command("wait 1");
		// The extra second checks that the time-out shows ads only once.
		Assert.Single(output.ToString().Split('\n'), line => line == "ads: shown");
		Scene.Command("click 700 620");
		Assert.Equal(0, PlayerPrefs.GetInt("Outoftime"));
		Assert.Equal("Play", Game().GameState);
	}

	// Game over
	[Fact]
	public void GameOverKeepsTheRoundedScore(){

		Play();
		// 12.6 rounds to 13, which becomes the high score and is drawn twice on the game-over
		// screen.
		Game().carscript.score = 12.6f;
		Scene.Command("crash 9 Wall");
		Assert.Equal(13, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(2, GUI.drawn.Count(d => d.StartsWith("13 (")));
		Assert.True(Drew("Game Over") && Drew("Home") && Drew("Free games"));
		Assert.False(Game().CarControls.activeSelf);
		Scene.Command("click 700 620");
		Assert.Equal("Play", Game().GameState);
	}

	[Fact]
	public void LowerScoreAndSecondEndKeepTheHighScore(){

		PlayerPrefs.SetInt("HighScore", 20);
		Play();
		Game().carscript.score = 10;
		Scene.Command("crash 9 Wall");
		Game().carscript.score = 50;
		// A second crash after the run ended must not record 50 over the stored 20.
		Scene.Command("crash 9 Wall");
		Assert.Equal(20, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(20, Game().highscore);
	}

	[Fact]
	public void PaidVersionHasNoAdButtons(){

		Start();
		Game().PaidVersion = true;
		Scene.Command("wait 0.02");
		Assert.False(Drew("More games"));
		Scene.Command("click 600 550");
		// Play reloads the level and rebuilds GameController, so the flag has to be set again.
		Game().PaidVersion = true;
		Scene.Command("crash 9 Wall");
		Assert.True(Drew("Play again"));
		Assert.False(Drew("Free games"));
	}

	[Fact]
	public void HomeGoesBackToTheTitle(){

		Play();
		Scene.Command("crash 9 Wall");
		Scene.Command("click 100 690");
		Assert.Equal("Title", Game().GameState);
	}

	// Touch controls
	[Fact]
	public void AcceleratorIsScaledAndShifted(){

		Start();
		Assert.Equal(132, GameObject.Find("CarAccelerator").GetComponent<GUITexture>().pixelInset.x);
	}

	[Fact]
	public void OtherControlIsOnlyScaled(){

		Start(2048, 1536);
		var brake = GameObject.Find("CarBrake");
		// At 2048×1536, twice the default size, the brake's inset, text offset and font size all
		// double: 100 becomes 200, 10 becomes 20 and 20 becomes 40.
		Assert.Equal(new Rect(200, 40, 200, 200), brake.GetComponent<GUITexture>().pixelInset);
		Assert.Equal(new Vector2(20, 20), brake.GetComponent<GUIText>().pixelOffset);
		Assert.Equal(40, brake.GetComponent<GUIText>().fontSize);
	}
}
