/*
 * Runs the title screen: on start it plays background music, sets the two toggles from the sound
 * manager's flags and initialises ads. The click handlers load other scenes, open share or rating
 * links, and pass toggle states back to the sound manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleCanvasHandler : MonoBehaviour {
	public Toggle toggleSound;
	public Toggle toggleMusic;

	// Use this for initialization
	void Start () {
		SoundManager.getInstance ().playBgMusic (1);
		SoundManager.getInstance ().initSound ();
		toggleMusic.isOn = SoundManager.getInstance ().isMusic;
		toggleSound.isOn = SoundManager.getInstance ().isSound;

		AdsManager.initAds ();
	}

	public void ClickToGame () {
		Application.LoadLevel ("Stage");
	}

	public void ClickMarket () {
		// Set before the scene load, so the value is already in place when Market starts.
		Config.fromScene = "Title";
		Application.LoadLevel ("Market");
	}

    public void ClickShareFacebook()
    {
        Application.OpenURL(Config.facebookShareURL);
    }

    public void ClickShareTwitter()
    {
        Application.OpenURL(Config.twitterShareURL);
    }

	public void ClickRateUs() {
		// Picks the store link by platform; anything that is neither iOS nor Android gets the web
		// page.
		if (Config.isIOS ()) {
			Application.OpenURL (Config.rateiOSURL);
		} else if (Config.isAndroid ()) {
			Application.OpenURL (Config.rateAndroidURL);
		} else {
			Application.OpenURL (Config.rateWebURL);
		}
	}

	public void ClickToggleSound(){
		// Passes the toggle's current isOn value, so the manager follows the checkbox.
		SoundManager.getInstance ().toggleSound (toggleSound.isOn);
	}

	public void ClickToggleMusic(){
		SoundManager.getInstance ().toggleMusic (toggleMusic.isOn);
	}
}
