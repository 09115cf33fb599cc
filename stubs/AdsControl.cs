// Stand-in for the ad service: it shows no ads and only prints what it was asked.
using UnityEngine;

public class AdsControl {
	public static AdsControl Instance = new AdsControl();
	// Not on any level's object, so it plays on across level loads.
	public AudioSource lvl1music = new AudioSource();

	public void showAds() { System.Console.WriteLine("ads: shown"); }
	public void cacheAds() { System.Console.WriteLine("ads: cached"); }
}
