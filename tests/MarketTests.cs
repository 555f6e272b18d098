/*
 * Each test seeds total_coin in PlayerPrefs, restarts the game and clicks through the title into
 * the market, then checks the lines printed by show and the values saved.
 */
using UnityEngine;
using Xunit;

public class MarketTests : GameTest {
	string openMarket(int coins) {
		PlayerPrefs.SetInt("total_coin", coins);
		start();
		return run("click Title ClickMarket");
	}

	[Fact]
	public void marketOpensWithCoinsBoxesAndShipTab() {
		WeaponRefManager.setCharacterStatus(3, 1);
		string shown = openMarket(1234567);
		Assert.Contains("coins: 1 234 567", shown);
		Assert.Contains("ship0: Equipped", shown);
		// Ship 1 is priced 100 by the market builder; ship 0 starts equipped because nothing was
		// stored.
		Assert.Contains("ship1: 100", shown);
		Assert.Contains("ship3: Owned", shown);
		Assert.DoesNotContain("weapon0", shown);
		Assert.Contains("pause bg1", shown);
	}

	[Fact]
	public void tabsShowOneAndHideTheOther() {
		Assert.Contains("coins:   0\n", openMarket(0));
		string shown = run("click Market ClickSetActiveTab 1");
		Assert.Contains("weapon1: 200", shown);
		Assert.DoesNotContain("ship1", shown);
		Assert.Contains("ship1", run("click Market ClickSetActiveTab 0"));
	}

	[Fact]
	public void buyingAShipEquipsItAndIsKeptAfterRestart() {
		openMarket(500);
		// Ship 2 costs 200, so 500 coins leave 300.
		string bought = run("click Market ClickCharacterBox 2");
		Assert.Contains("play coin", bought);
		Assert.Contains("ship2: Equipped", bought);
		Assert.Contains("ship0: Owned", bought);
		Assert.Equal(300, PlayerPrefs.GetInt("total_coin", 0));
		// The restart destroys every object but keeps PlayerPrefs, so the purchase survives.
		string restarted = openMarket(PlayerPrefs.GetInt("total_coin", 0));
		Assert.Contains("ship2: Equipped", restarted);
		Assert.Contains("ship0: Owned", restarted);
		// Equipping an owned ship costs nothing, so the total stays 300.
		string equipped = run("click Market ClickCharacterBox 0");
		Assert.Contains("ship0: Equipped", equipped);
		Assert.Contains("ship2: Owned", equipped);
		Assert.Equal(300, PlayerPrefs.GetInt("total_coin", 0));
	}

	[Fact]
	public void notEnoughCoinsShowsTheBoxAndChangesNothing() {
		openMarket(50);
		string shown = run("click Market ClickCharacterBox 2");
		Assert.Contains("message: Not enough coin!", shown);
		Assert.Contains("button: OK", shown);
		Assert.Contains("ship2: 200", shown);
		Assert.Equal(50, PlayerPrefs.GetInt("total_coin", 0));
		Assert.Equal(0, WeaponRefManager.getCharacterStatus(2));
		// After ClickOK the panel is inactive, so show no longer lists its texts.
		Assert.DoesNotContain("message", run("click MessageBox ClickOK"));
	}

	[Fact]
	public void buyingAWeaponEquipsIt() {
		openMarket(500);
		// Weapon 1 costs 200, taken from the 500.
		string bought = run("click Market ClickSetActiveTab 1", "click Market ClickWeaponBox 1");
		Assert.Contains("weapon1: Equipped", bought);
		Assert.Contains("weapon0: Owned", bought);
		Assert.Equal(300, PlayerPrefs.GetInt("total_coin", 0));
		Assert.Equal(1, WeaponRefManager.getCurrentWeaponEquipped());
	}

	[Fact]
	public void giftSaysComingSoonAndCoinScenesAreMissing() {
		openMarket(0);
		Assert.Contains("message: Coming soon!", run("click Market ClickTabGift"));
		string shown = run("click Market ClickFreeCoin", "click Market ClickBuyCoin");
		Assert.Contains("no scene FreeCoin", shown);
		Assert.Contains("no scene BuyCoin", shown);
		// A missing scene leaves the market loaded, so the title never comes back.
		Assert.DoesNotContain("[Title]", shown);
	}

	[Fact]
	public void boughtShipAndWeaponGoToTheStage() {
		// 10000 coins cover ship 3 at 300 and weapon 2 at 400.
		openMarket(10000);
		run("click Market ClickCharacterBox 3", "click Market ClickWeaponBox 2", "click Market ClickBack");
		string stage = run("click Title ClickToGame");
		// The sprite name is the Resources path, because the stub's placeholder is named after it.
		Assert.Contains("Player: players/player3", stage);
		Assert.Contains("instantiate weapon2(Clone)", stage);
	}
}
