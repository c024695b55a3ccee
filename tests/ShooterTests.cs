/*
 * xUnit tests that drive a Unity shooter scene through the host test harness. Pref seeds player
 * prefs before Start loads the scene. Run sends text commands (send, press, click, key, set, wait)
 * and returns their output. The assertions then read the GameManager's BfGameManager fields, the
 * cloned level buttons and the live StickBehavior figures. ShootAFigure is shared by the hit, win
 * and restart tests to land one hit on a moving figure.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShooterTests : HostTest {
	BfGameManager Manager { get { return Get<BfGameManager>("GameManager"); } }

	/// <summary>
	/// The tests read this list by position, so index 2 is the button labelled "3".
	/// </summary>
	static List<GameObject> LevelButtons() { return Engine.Objects.Where(g => g.name == "LevelButton(Clone)").ToList(); }

	static List<StickBehavior> Figures() {
		return Engine.Objects.Select(g => g.GetComponent<StickBehavior>()).Where(s => s != null).ToList();
	}

	// Waits for a walking figure and clicks where it will be when the bullet gets there.
	StickBehavior ShootAFigure() {
		// Polls at most 300 times, 0.05 s apart (about 15 s), for a live figure more than 2 units
		// from the origin.
		for (int i = 0; i < 300 && !Figures().Any(f => f.isAlive && f.transform.position.magnitude > 2); i++)
			Run("wait 0.05");
		// First throws if no such figure appeared during polling, which fails the calling test.
		StickBehavior figure = Figures().First(f => f.isAlive && f.transform.position.magnitude > 2);
		Vector3 p = figure.transform.position;
		// Leads the shot by moving the aim toward the figure's target by speed × (distance / 50 +
		// 0.03). For example, a figure 10 units out at speed 4 is aimed 4 × 0.23 = 0.92 units
		// ahead. The 50 matches the bullet speed asserted in
		// AClickShootsTowardItUntilTheAmmoRunsOut.
		Vector3 aim = Vector3.MoveTowards(p, figure.target, figure.speed * (p.magnitude / 50 + 0.03f));
		// The 0.3 s wait gives the bullet time to arrive before callers check the figure.
		Run("click " + aim.x + " " + aim.y, "wait 0.3");
		return figure;
	}

	[Fact]
	public void LevelSelectLocksTheLevelsAboveTheBest() {
		Pref("BfBestLevel", 3);
		Start("shooter");
		Run("send GameManager showLevelSelect");
		// Each button's first child holds its label. With a best level of 3, the fourth button's
		// label is empty.
		Assert.Equal(new[] { "1", "2", "3", "" }, LevelButtons().Take(4).Select(b => b.transform.Cast<Transform>().First().GetComponent<Text>().text));
		Assert.True(LevelButtons()[2].GetComponent<Button>().interactable);
		Assert.False(LevelButtons()[3].GetComponent<Button>().interactable);
		// Pressing a locked button only reports it, and the level panel stays open.
		Assert.Contains("not interactable", Run("press LevelButton(Clone) 4"));
		Assert.True(Manager.levelPanel.activeSelf);
	}

	[Fact]
	public void LevelsOneToThreeOpenTheTutorialTheOthersPlayAtOnce() {
		Pref("BfBestLevel", 4);
		Start("shooter");
		Run("send GameManager showLevelSelect", "press LevelButton(Clone) 1", "wait 2");
		Assert.True(Manager.tutoPanel.activeSelf);
		Assert.False(Manager.isGame);
		Assert.Empty(Figures());
		Run("send GameManager hideTuto");
		Assert.True(Manager.isGame);
		Assert.True(Manager.inGamePanel.activeSelf);
		Run("send GameManager goToLevels", "press LevelButton(Clone) 4");
		Assert.True(Manager.isGame);
		// Level 4 starts with 11 ammo, and level 5 starts with 13 (see the later tests).
		Assert.Equal(new[] { 4, 11 }, new[] { Manager.level, Manager.amo });
	}

	[Fact]
	public void FiguresSpawnAtTheLevelsIntervalAndSpeed() {
		Start("shooter");
		// At level 7, no figure exists at 0.9 s and one exists at 1.1 s. A second figure follows
		// about a second later.
		Run("send GameManager startGame 7", "wait 0.9");
		Assert.Empty(Figures());
		Run("wait 0.2");
		StickBehavior figure = Figures().Single();
		Assert.InRange(figure.speed, 3, 5);
		Assert.Same(Named("GameManager").transform, figure.transform.parent);
		Run("wait 1");
		Assert.Equal(2, Figures().Count);
		// Space clears every figure, but spawning keeps running.
		Run("key space");
		Assert.Empty(Figures());
		Run("wait 1");
		Assert.Single(Figures());
	}

	[Fact]
	public void AClickShootsTowardItUntilTheAmmoRunsOut() {
		Start("shooter");
		string shot = Run("send GameManager startGame 5", "click 5 0.3");
		Rigidbody2D bullet = Get<Rigidbody2D>("bullet(Clone)");
		Assert.InRange(bullet.velocity.x, 49, 50.1f);
		Assert.Contains("[sound] gunShot", shot);
		Assert.Equal(12, Manager.amo);
		// With ammo forced to 0, a click plays emptyGun and fires no new bullet, so only the first
		// bullet exists.
		Run("set GameManager BfGameManager amo 0");
		string empty = Run("click -5 0.3");
		Assert.Contains("[sound] emptyGun", empty);
		Assert.Equal(0, Manager.amo);
		Assert.Single(Engine.Objects, g => g.name == "bullet(Clone)");
		GirlBehavior girl = Get<GirlBehavior>("TheGirl");
		// A click to the left mirrors the girl and her arm to -1, and a click to the right
		// restores them to 1.
		Assert.Equal(new[] { -1f, -1f }, new[] { girl.transform.localScale.x, girl.armH.localScale.y });
		Run("click 5 0.3");
		Assert.Equal(new[] { 1f, 1f }, new[] { girl.transform.localScale.x, girl.armH.localScale.y });
	}

	[Fact]
	public void AHitFigureDiesAndIsCounted() {
		Start("shooter");
		Run("send GameManager startGame 5");
		StickBehavior figure = ShootAFigure();
		Assert.False(figure.isAlive);
		Assert.True(figure.meDead.activeSelf);
		Assert.False(figure.collider2D.enabled);
		Assert.InRange(figure.transform.Cast<Transform>().Count(t => t.name == "New Game Object"), 2, 4);
		Assert.Equal(1, Manager.target);
		// At level 5 the counter shows hits over 11.
		Assert.Equal("1/11", Manager.targetText.text);
	}

	[Fact]
	public void CompletingALevelSavesTheBestAndUnlocksTheNext() {
		Start("shooter");
		Run("send GameManager startGame 1", "send GameManager hideTuto");
		// Five hits finish level 1 and raise the saved best to 2.
		for (int i = 0; i < 5; i++)
			ShootAFigure();
		Assert.True(Manager.nextLevelPanel.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("BfBestLevel"));
		Assert.Contains("[sound] win", Output);
		Run("send GameManager nextLevel");
		Assert.True(LevelButtons()[1].GetComponent<Button>().interactable);
		Assert.False(LevelButtons()[2].GetComponent<Button>().interactable);
		// Forcing 105 hits at level 20 and then calling nextLevel leaves the level at 20 and
		// resets the hits to 0.
		Run("send GameManager startGame 20", "set GameManager BfGameManager target 105", "wait 0.1", "send GameManager nextLevel");
		Assert.Equal(new[] { 20, 0 }, new[] { Manager.level, Manager.target });
	}

	[Fact]
	public void AFigureReachingTheGirlEndsTheRunAndEveryThirdLossShowsAnAd() {
		Start("shooter");
		Run("send GameManager startGame 5");
		var ads = new List<int>();
		for (int loss = 0; loss < 3; loss++) {
			// Waiting 10 s lets a figure reach the girl. Each loss's output is counted for
			// interstitials, and only the third loss shows one.
			string run = Run("wait 10", "send GameManager restartLevel");
			Assert.Contains("[sound] lose", run);
			ads.Add(Count(run, "Chartboost: interstitial"));
		}
		Assert.Equal(new[] { 0, 0, 1 }, ads);
	}

	[Fact]
	public void APlayerWhoBoughtGetsNoAdOnTheThirdLoss() {
		Pref("playerMadeAPurchase", 1);
		Start("shooter");
		// The third loss is not restarted, so its over panel is still showing.
		Run("send GameManager startGame 5", "wait 10", "send GameManager restartLevel", "wait 10", "send GameManager restartLevel", "wait 10");
		Assert.True(Manager.overPanel.activeSelf);
		Assert.Equal(3, Count(Output, "[sound] lose"));
		Assert.DoesNotContain("Chartboost: interstitial", Output);
	}

	[Fact]
	public void RestartLevelsAndMainMenuResetTheRun() {
		Start("shooter");
		Run("send GameManager startGame 5");
		ShootAFigure();
		Run("send GameManager restartLevel");
		Assert.Empty(Figures());
		// A restart clears the hits and the figures and refills level 5's 13 rounds.
		Assert.Equal(new[] { 0, 13 }, new[] { Manager.target, Manager.amo });
		Assert.True(Manager.isGame);
		Run("send GameManager goToLevels");
		Assert.True(Manager.levelPanel.activeSelf);
		Assert.False(Manager.isGame || Manager.inGamePanel.activeSelf);
		Run("send GameManager goToMain");
		Assert.True(Manager.menuPanel.activeSelf && Manager.bgPanel.activeSelf);
		Assert.False(Manager.levelPanel.activeSelf);
	}
}
