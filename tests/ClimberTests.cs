/*
 * Drives the climber scene through host commands and checks its level select, wall building,
 * climbing, grounding, spike damage, winning, camera and distance markers. Each test starts from
 * HostTest's fresh engine and prefs file and steers the scene with send, hold, release, set and
 * wait. It then reads objects back: spawned ones by their "(Clone)" names, scene ones through
 * Named and Get. Climbing moves the player toward lower y, and a level's goal lies at minus its
 * target in metres.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClimberTests : HostTest {
	RpGameManager Manager { get { return Get<RpGameManager>("GameManager"); } }
	Transform Player { get { return Named("Player").transform; } }

	/// <summary>
	/// Results keep Engine.Objects order, and the tests read index 0 and 1 as the first two level
	/// buttons.
	/// </summary>
	static List<GameObject> Built(string name) { return Engine.Objects.Where(g => g.name.StartsWith(name) && g.name.EndsWith("(Clone)")).ToList(); }

	// Puts one of the scene's spikes at a point, as the wall builder does.
	static void Spike(float x, float y) {
		Object.Instantiate(Get<RpObstacleManager>("GameManager").spikePref, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 0));
	}

	[Fact]
	public void LevelOneIsOpenOnFirstLaunchTheOthersLocked() {
		Start("climber");
		Run("send GameManager showLevelSelect", "wait 0.1");
		List<GameObject> buttons = Built("LevelButton");
		// With no saved progress the best level reads 1, so only the first button is open and a
		// locked button's label is blank.
		Assert.Equal(1, PlayerPrefs.GetInt("RpBestLevel"));
		Assert.True(buttons[0].GetComponent<Button>().interactable);
		Assert.False(buttons[1].GetComponent<Button>().interactable);
		Assert.Equal("", buttons[1].transform.Cast<Transform>().First().GetComponent<Text>().text);
		Run("press LevelButton(Clone) 1");
		Assert.True(Manager.isGame);
	}

	[Fact]
	public void StartingALevelBuildsTheWallWithMarkersAndGradient() {
		Start("climber");
		Run("send GameManager startGame 3");
		Assert.Equal(100, Built("rock").Count);
		Assert.NotEmpty(Built("spike"));
		// Every spike lies at y -9 or lower, so the stretch from y 0 down to -9 is free of spikes.
		Assert.DoesNotContain(Built("spike"), s => s.transform.position.y > -9);
		GameObject zero = Built("marker").Single(m => m.GetComponent<TextMesh>().text == "0m -");
		// By the rule in the last test, level 3's target is 70, so the zero marker sits at -70 and
		// the gradient 5.5 lower, at -75.5.
		Assert.Equal(-70, zero.transform.position.y);
		Assert.Equal(-75.5f, Manager.grad.position.y);
		Assert.True(Manager.isGame && Manager.inGamePanel.activeSelf);
		foreach (int level in new[] { 10, 15 }) {
			Run("send GameManager startGame " + level);
			Assert.NotEmpty(Built("spikeBar"));
		}
	}

	[Fact]
	public void TheRocksTakeThisRunsBackground() {
		var groups = new HashSet<int>();
		for (int seed = 1; seed <= 4; seed++) {
			Start("climber", seed);
			Run("send GameManager startGame 1");
			// The background and every rock take the group that lvlRand picks, and across four
			// seeds at least two groups must appear.
			int group = Manager.lvlRand;
			groups.Add(group);
			Assert.Equal("bg" + group, Manager.bgSprite.sprite.name);
			Assert.All(Built("rock"), r => Assert.StartsWith("rock" + group + "_", r.GetComponent<SpriteRenderer>().sprite.name));
		}
		Assert.True(groups.Count > 1);
	}

	[Fact]
	public void HoldingClimbsAndReleasingStops() {
		Start("climber");
		Run("send GameManager startGame 1", "hold 0 0", "wait 1");
		// One second of holding moves the player about 8 units down in y, which the score shows as
		// 7 or 8 of 50 metres.
		Assert.InRange(Player.position.y, -8.5f, -7.5f);
		Assert.True(Named("push").activeSelf);
		Assert.Matches("^[78]/50m$", Manager.scoreText.text);
		Run("release", "wait 1");
		float y = Player.position.y;
		// After one second to settle, the next second must leave y unchanged.
		Run("wait 1");
		Assert.Equal(y, Player.position.y);
		Assert.True(Named("hold").activeSelf && !Named("push").activeSelf);
	}

	[Fact]
	public void ThePlayerIsGroundedWhenAnyRayMeetsSomethingNotASpike() {
		Start("climber");
		Run("send GameManager startGame 1", "set Player Transform position 0,-3");
		RpMovePlayer move = Get<RpMovePlayer>("Player");
		Spike(0, -2);
		Run("wait 0.1");
		Assert.True(move.isGrounded);
		Run("set Player Transform position 3,-3", "wait 0.1");
		Assert.False(move.isGrounded);
	}

	[Fact]
	public void SpikesCostHealthAndBurstAndTheFifthEndsTheRun() {
		Start("climber");
		Run("send GameManager startGame 1");
		Spike(0, 0);
		string hit = Run("wait 0.05");
		Assert.Contains("[sound] grunt", hit);
		// Each hit takes 0.2 of the bar: 1 becomes 0.8, and five hits reach 0, which ends the run.
		Assert.Equal(0.8f, Manager.healthBar.localScale.x, 3);
		List<SpriteRenderer> pixels = Named("particles").transform.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>()).ToList();
		Assert.Equal(8, pixels.Count);
		Assert.All(pixels, p => Assert.True(p.color.r == 1 && (p.color.g == 0 || p.color.g == 0.5f)));
		Run("wait 1");
		Assert.Empty(Named("particles").transform.Cast<Transform>());
		for (int i = 0; i < 4; i++) {
			Spike(0, 0);
			Run("wait 0.05");
		}
		Assert.True(Manager.overPanel.activeSelf);
		Assert.False(Manager.isGame);
		Assert.Contains("Chartboost: interstitial", Output);
	}

	[Fact]
	public void ReachingTheTargetWinsAndUnlocksTheNextLevel() {
		Start("climber");
		// At about 8 units a second, 0.2 s of holding from y -49.5 passes -50, which is level 1's
		// goal.
		Run("send GameManager startGame 1", "set Player Transform position 0,-49.5", "hold 0 0", "wait 0.2");
		Assert.True(Manager.nextLevelPanel.activeSelf);
		Assert.False(Manager.isGame);
		Assert.Equal(2, PlayerPrefs.GetInt("RpBestLevel"));
		Run("release", "send GameManager nextLevel", "wait 0.1");
		Assert.True(Built("LevelButton")[1].GetComponent<Button>().interactable);
	}

	[Fact]
	public void TheCameraFollowsThePlayer() {
		Start("climber");
		Run("send GameManager startGame 1", "hold 0 0", "wait 3");
		Vector3 camera = Named("Main Camera").transform.position;
		Assert.InRange(camera.y - Player.position.y, 0, 2);
		Assert.Equal(0, camera.x);
	}

	[Fact]
	public void TheZeroMarkerSitsAtTheTargetOnEveryLevel() {
		Start("climber");
		foreach (int level in new[] { 3, 16, 20 }) {
			Run("send GameManager startGame " + level, "wait 0.1");
			float target = Get<RpLevelManager>("GameManager").meterList[level - 1];
			Assert.Equal(-target, Built("marker").Single(m => m.GetComponent<TextMesh>().text == "0m -").transform.position.y);
			// For level 3 the zero marker is at -70 and "5m -" at -65; Single requires that each
			// startGame leaves no markers from the previous level.
			Assert.Equal("5m -", Built("marker").Single(m => m.transform.position.y == 5 - target).GetComponent<TextMesh>().text);
		}
	}
}
