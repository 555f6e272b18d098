/*
 * Each test starts the game on a platform, clicks to the stage and drives the player with touch,
 * wait and click commands, then checks the printed lines, positions and PowerManager's power.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest {
	string openStage(string platform = "Android") {
		start(platform);
		return run("click Title ClickToGame");
	}

	[Theory]
	[InlineData(0, "Player: ship ", "flyingEffect0 flyingEffect1")]
	[InlineData(10, "Player: players/player10 ", "flyingEffect2 flyingEffect3")]
	[InlineData(11, "Player: players/player11 ", "flyingEffect4")]
	public void stageOpensWithTheEquippedShipAndFires(int ship, string sprite, string effects) {
		// Setting status 2 also stores this ship as the equipped one.
		WeaponRefManager.setCharacterStatus(ship, 2);
		string shown = openStage();
		Assert.Contains(sprite, shown);
		Assert.Equal(effects, string.Join(" ", shown.Split('\n').Where(l => l.Contains("flyingEffect")).Select(l => l.Trim())));
		Assert.Contains("instantiate weapon0(Clone)", shown);
		// One second is 50 frames of 0.02 seconds each.
		Assert.Contains("bullet0(Clone) x3", run("wait 1"));
		// The newest bullet is last in the scene list and sits at the first spawn point.
		Assert.Equal(Player.getInstance().getSpaws()[0].position.ToString(), GameObject.scene.Last().transform.position.ToString());
	}

	[Theory]
	[InlineData("Android", "(1.70, 1.00, -1.00)")]
	[InlineData("OSXEditor", "(1.70, 1.00, -1.00)")]
	[InlineData("LinuxPlayer", "(0.00, 0.00, 0.00)")]
	public void pointerSteersTheShip(string platform, string position) {
		openStage(platform);
		Assert.Contains("Player: ship at " + position, run("touch 366 576", "wait 1"));
	}

	[Fact]
	public void shipKeepsOutOfTheLowerRightAndStaysWhileNotPlaying() {
		openStage();
		// 462 192 maps to world (2, -3), in the lower right, and the ship is expected to stay at
		// the origin.
		Assert.Contains("at (0.00, 0.00, 0.00)", run("touch 462 192", "wait 1"));
		Config.setPauseGame();
		Assert.Contains("at (0.00, 0.00, 0.00)", run("touch 366 576", "wait 1"));
	}

	[Fact]
	public void moonCutTakesPowerAndFires() {
		openStage();
		string fired = run("click Player fireMoonCut");
		Assert.Contains("instantiate moonCut(Clone)", fired);
		Assert.Contains("play moonCut", fired);
		// Power starts at 100, so the moon cut cost 50.
		Assert.Equal(50, PowerManager.getInstance().power);
	}

	[Fact]
	public void tooLittlePowerFiresNothing() {
		openStage();
		// 40 is below the 50 that each attack takes, so neither fires and the power is unchanged.
		PowerManager.getInstance().power = 40;
		string shown = run("click Player fireMoonCut", "click Player fireMultiAttack", "wait 2");
		Assert.DoesNotContain("moonCut", shown);
		Assert.DoesNotContain("multiAttack", shown);
		Assert.DoesNotContain("fireFly", shown);
		Assert.Equal(40, PowerManager.getInstance().power);
	}

	[Fact]
	public void multiAttackFiresSixAndPlaysSixSounds() {
		openStage();
		Assert.Contains("multiAttack(Clone) x6", run("click Player fireMultiAttack"));
		// Of the six fireFly sounds, one falls in the first 0.2 seconds and the other five within
		// the next 1.1.
		Assert.Equal(1, run("wait 0.2").Split("play fireFly").Length - 1);
		Assert.Equal(5, run("wait 1.1").Split("play fireFly").Length - 1);
		Assert.Equal(50, PowerManager.getInstance().power);
	}

	[Fact]
	public void powerUpsUpgradeMagnetAndEffects() {
		openStage();
		Player player = Player.getInstance();
		// Weapon 0's powers are 1, 2 and 3, and the third upgrade is past the last level, so the
		// power stays at 3.
		Assert.Equal(1, player.getWeaponPower("bullet"));
		run("click Player upgradeWeapon");
		Assert.Equal(2, player.getWeaponPower("bullet"));
		run("click Player upgradeWeapon", "click Player upgradeWeapon");
		Assert.Equal(3, player.getWeaponPower("bullet"));
		// A 3-second magnet is still on at 2.9 seconds and off by 3.1.
		run("click Player startMagnet 3", "wait 2.9");
		Assert.True(player.getIsMagnet());
		run("wait 0.2");
		Assert.False(player.getIsMagnet());
		string shown = run("click Player showPowerUpEffect", "click Player hurtMeEffect", "click Player rewardMeEffect");
		Assert.Contains("particles powerUpEffect", shown);
		// The part after the scene header is show's listing, so the effect object is now active.
		Assert.Contains("powerUpEffect", shown.Split("[Stage]")[1]);
		Assert.Contains("trigger hurt", shown);
		Assert.Contains("trigger reward", shown);
	}
}
