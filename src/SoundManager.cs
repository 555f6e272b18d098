/*
 * Plays background music and effect sounds through two AudioSources and saves the on/off choices
 * in PlayerPrefs; the first instance is kept across loads and is reached through instance or
 * getInstance.
 */
using UnityEngine;

/// <summary>
/// Kept across scenes. Awake keeps the first instance and destroys any later copies.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public bool isSound = true;
	public bool isMusic = true;

	public AudioSource music;
	public AudioSource effect;

	public AudioClip[] bgMusics;
	public AudioClip prepower;
	public AudioClip coin;
	public AudioClip gotGift;
	public AudioClip fastFly;
	public AudioClip moonCut;
	public AudioClip fireFly;

	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public static SoundManager getInstance(){
		return instance;
	}

	public void initSound(){
		// A missing key reads as 1, so both stay on until a choice is saved.
		isSound = PlayerPrefs.GetInt ("is_sound", 1) == 1;
		isMusic = PlayerPrefs.GetInt ("is_music", 1) == 1;
	}

	public void toggleSound(bool isOn){
		isSound = isOn;
		PlayerPrefs.SetInt ("is_sound", isOn ? 1 : 0);
	}

	public void toggleMusic(bool isOn){
		isMusic = isOn;
		PlayerPrefs.SetInt ("is_music", isOn ? 1 : 0);
		// Turning music on plays the current clip at once, whereas playBgMusic starts it only
		// while isMusic is true.
		if (isOn) {
			music.Play ();
		} else {
			music.Stop ();
		}
	}

	public void playBgMusic(int index){
		music.clip = bgMusics [index];
		music.loop = true;
		if (isMusic) {
			music.Play ();
		}
	}

	public void pauseBgMusic(){
		music.Pause ();
	}

	public void playPrepower(){
		playEffect (prepower);
	}

	public void playCoin(){
		playEffect (coin);
	}

	public void playGotGift(){
		playEffect (gotGift);
	}

	public void playFastFly(){
		playEffect (fastFly);
	}

	public void playMoonCut(){
		playEffect (moonCut);
	}

	public void playFireFly(){
		playEffect (fireFly);
	}

	/// <summary>
	/// Every effect passes through here, so isSound false silences all of them without touching the
	/// music.
	/// </summary>
	private void playEffect(AudioClip clip){
		if (isSound) {
			effect.PlayOneShot (clip);
		}
	}
}
