/*
 * Exercises the title screen, scene navigation, share and rate links, ad display and saved
 * settings through the GameTest helpers. start boots the game and returns its logged output, run
 * sends scripted commands such as clicks, toggles and waits, and take collects logged ad output.
 * Tests set PlayerPrefs, Config fields or Application.platform first, then assert on output
 * substrings or on values read back.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest {
	[Theory]
	[InlineData("Android", "ads start YOUR_ANDROID_GAME_ID")]
	[InlineData("IPhonePlayer", "ads start YOUR_IOS_GAME_ID")]
	public void titleOpensWithSavedSettingsAndStartsAds(string platform, string ads) {
		// With music saved as off, the title starts bg1, then stops it, and its music toggle reads
		// off.
		PlayerPrefs.SetInt("is_music", 0);
		string opened = start(platform);
		Assert.Contains("play bg1 looping", opened);
		Assert.Contains("stop bg1", opened);
		Assert.Contains(ads, opened);
		string shown = run("wait 0");
		Assert.Contains("toggleSound: on", shown);
		Assert.Contains("toggleMusic: off", shown);
	}

	[Fact]
	public void togglesAreSavedAppliedAndKeptAfterRestart() {
		start();
		Assert.Contains("stop bg1", run("toggle toggleMusic"));
		run("toggle toggleSound");
		Assert.False(SoundManager.getInstance().isSound);
		// Starting again checks that both toggles were saved, not just held in memory.
		start();
		string shown = run("wait 0");
		Assert.Contains("toggleSound: off", shown);
		Assert.Contains("toggleMusic: off", shown);
		Assert.Contains("play bg1 looping", run("toggle toggleMusic"));
	}

	[Fact]
	public void soundOffPlaysNoEffect() {
		start();
		run("toggle toggleSound", "click Title ClickMarket");
		// With sound off, neither market click may log any play.
		Assert.DoesNotContain("play", run("click Market ClickCharacterBox 1", "click Market ClickSetActiveTab 1"));
	}

	[Fact]
	public void playMarketAndBackLoadTheirScenes() {
		start();
		Assert.Contains("[Market]", run("click Title ClickMarket"));
		Assert.Contains("[Title]", run("click Market ClickBack"));
		Assert.Contains("[Stage]", run("click Title ClickToGame"));
	}

	[Fact]
	public void shareAndRateOpenTheirUrls() {
		start("IPhonePlayer");
		Assert.Contains("open " + Config.facebookShareURL, run("click Title ClickShareFacebook"));
		Assert.Contains("open " + Config.twitterShareURL, run("click Title ClickShareTwitter"));
		Assert.Contains("open " + Config.rateiOSURL, run("click Title ClickRateUs"));
		// Rate Us picks its URL by platform: iOS, Android, and the web URL for any other platform.
		Application.platform = RuntimePlatform.Android;
		Assert.Contains("open " + Config.rateAndroidURL, run("click Title ClickRateUs"));
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Contains("open " + Config.rateWebURL, run("click Title ClickRateUs"));
	}

	[Fact]
	public void adsShowOnlyWhenReadyAndOnEveryOtherPlay() {
		Config.isShowingAds = true;
		Config.numOfPlay = 1;
		AdsManager.showAds();
		AdsManager.showRewardVideoAds();
		// Before initAds nothing is shown, even with ads enabled.
		Assert.Equal("", take());
		AdsManager.initAds();
		// Discards the initAds output so the next check sees only the two ads.
		take();
		AdsManager.showAds();
		AdsManager.showRewardVideoAds();
		Assert.Equal("ad defaultZone\nad rewardedVideoZone\n", take());
		// With the play count at 2, showAds logs nothing, and with ads disabled at count 3 it also
		// logs nothing.
		Config.increaseNoOfPlay();
		AdsManager.showAds();
		Config.setShowingAds(false);
		Config.numOfPlay = 3;
		AdsManager.showAds();
		Assert.Equal("", take());
	}

	[Fact]
	public void configKeepsPlayCountAdSettingAndStageIndex() {
		PlayerPrefs.SetInt("NoOfPlay", 4);
		Config.setUpNumOfPlay();
		Config.increaseNoOfPlay();
		// The saved count 4 is loaded and increased, so 5 is saved back.
		Assert.Equal(5, PlayerPrefs.GetInt("NoOfPlay", 0));
		Config.setupShowingAds();
		Assert.True(Config.isShowingAds);
		Config.setShowingAds(false);
		Config.setupShowingAds();
		Assert.False(Config.isShowingAds);
		Config.updateSceneCompletedIndex(3);
		Config.updateSceneCompletedIndex(2);
		// Saving the lower index 2 after 3 leaves 3 stored.
		Assert.Equal(3, Config.getSceneCompletedIndex());
	}
}
