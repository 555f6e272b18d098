/*
 * Holds game-wide state in static fields that every caller shares: the current game status as an
 * integer code, tuning values, scene tracking, link strings, and play and ad settings. Three
 * values persist through PlayerPrefs (the play count, the ad flag and the highest completed scene
 * index), each read or written by its own static method. Callers set and test the status only
 * through the paired methods, so they never handle the raw numbers.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class Config
{
	public static Vector3 vBottomLeft = new Vector3();
	public static Vector3 vTopLeft = new Vector3();
	public static Vector3 vTopRight = new Vector3();
	public static Vector3 vBottomRight = new Vector3();
	public static float heroMovingSpeed = 0.15f;
	public static float platformRate = 1f;
	public static int currentScene = 0;
	public static string fromScene = "Title";
	public static int maxStage = 0;

	public static string rateiOSURL = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
	public static string rateAndroidURL = "market://details?id=com.examplestudio.skybotxwarrior";
	public static string rateWebURL = "http://studio.example/skybot-x-warrior/";

	public static string facebookShareURL = "https://www.facebook.com/sharer/sharer.php?u=http://studio.example/skybot-x-warrior/";
	public static string twitterShareURL = "https://twitter.com/home?status=http://studio.example/skybot-x-warrior/";

	public static string facebookPageURL = "https://www.facebook.com/examplestudio";
	public static string twitterURL = "https://twitter.com/examplestudio";
	public static string facebookGroupURL = "https://www.facebook.com/groups/YOUR_GROUP_ID/";
	public static string googlePlusURL = "https://plus.google.com/+ExampleStudio/posts";

	/// <summary>
	/// Status codes used by the methods below are 0 title, 1 playing, 2 ended and 3 paused; it
	/// starts at 1, so the game counts as playing before any setter runs.
	/// </summary>
	public static int gameStatus = 1;

    public static bool isShowingAds = true;

    public static int numOfPlay = 0;

    public static void setPauseGame()
    {
        gameStatus = 3;
    }

    /// <summary>
    /// Call this before increaseNoOfPlay, or the count restarts from 0 and overwrites the stored
    /// value.
    /// </summary>
    public static void setUpNumOfPlay () {

        numOfPlay = PlayerPrefs.GetInt("NoOfPlay", 0);
    }

    public static void increaseNoOfPlay () {
        numOfPlay ++;
        PlayerPrefs.SetInt("NoOfPlay", numOfPlay);
    }

	public static void setupShowingAds()
    {
        // Defaults to 1 when nothing is stored, so ads show on first launch; any nonzero stored
        // value counts as true.
        int isShowingAdsInt = PlayerPrefs.GetInt("is_showing_ads", 1);
        if (isShowingAdsInt == 0) {
            isShowingAds = false;
        } else {
            isShowingAds = true;
        }
    }

    /// <summary>
    /// The parameter shadows the static field, so the field is named through Config; the stored
    /// value and the field change together.
    /// </summary>
    public static void setShowingAds (bool isShowingAds) {
        PlayerPrefs.SetInt("is_showing_ads", isShowingAds ? 1 : 0);
        Config.isShowingAds = isShowingAds;
    }

    public static int getSceneCompletedIndex() {
        return PlayerPrefs.GetInt("scene_index", 0);
    }

    /// <summary>
    /// Only raises the stored index: with 3 saved, passing 2 changes nothing and passing 5 saves 5.
    /// </summary>
    public static void updateSceneCompletedIndex(int sIndex) {
        if (sIndex > getSceneCompletedIndex()) {
            PlayerPrefs.SetInt("scene_index", sIndex);
        }
    }

    public static void setPlayGame()
    {
        gameStatus = 1;
    }

    public static bool isPauseGame()
    {
        return gameStatus == 3;
    }

    public static void setEndGame()
    {
        gameStatus = 2;
    }

    public static void setTitleGame()
    {
        gameStatus = 0;
    }

    public static int getGameStatus()
    {
        return gameStatus;
    }

    public static bool isPlayingGame()
    {
        return gameStatus == 1;
    }

    public static bool isEndGame()
    {
        return gameStatus == 2;
    }

	public static bool isIOS()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool isAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}
}
