/*
 * Starts the shooter scene, then spawns bare objects that carry motion scripts, sets their fields
 * through host commands and checks the motion over timed waits. Angles samples an object's z angle
 * once per 0.0167 s frame, which is close to 60 frames a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorTests : HostTest {
	public DecorTests() { Start("shooter"); }

	static Transform Spawned(string name) { return GameObject.Find(name).transform; }

	// The object's z angle (-180..180] after each of the frames of the given seconds.
	List<float> Angles(string name, float seconds) {
		var angles = new List<float>();
		// The loop takes seconds * 60 samples, so 1.5 s gives 90 and 0.1 s gives 6; a z of 350 is
		// stored as -10.
		for (int i = 0; i < seconds * 60; i++) {
			Run("wait 0.0167");
			float z = Spawned(name).eulerAngles.z;
			angles.Add(z > 180 ? z - 360 : z);
		}
		return angles;
	}

	[Fact]
	public void CirculateTurnsUpToItsTargetThenBackOrWrapsToZero() {
		Run("spawn flip Circulate", "set flip Circulate speed 60", "set flip Circulate targetRotation 30", "set flip Circulate willFilp true");
		Run("spawn wrap Circulate", "set wrap Circulate speed 60", "set wrap Circulate targetRotation 30");
		List<float> flip = Angles("flip", 1.5f);
		// At 60 degrees a second the flipping object peaks just past 30 and returns near 0, never
		// stepping more than about one frame's 1.0 degree at a time.
		Assert.InRange(flip.Max(), 30, 32);
		Assert.InRange(flip.Skip(flip.IndexOf(flip.Max())).Min(), -1, 1);
		Assert.True(flip.Zip(flip.Skip(1), (a, b) => Mathf.Abs(b - a)).Max() < 1.1f);
		List<float> wrap = Angles("wrap", 1.5f);
		Assert.InRange(wrap.Max(), 30, 32);
		// The wrapping object instead drops more than 25 degrees within a single frame after it
		// reaches its target.
		Assert.Contains(wrap.Zip(wrap.Skip(1), (a, b) => a - b), drop => drop > 25);
	}

	[Fact]
	public void Circulate2SwaysItsAngleBackAndForth() {
		Run("spawn sway Circulate2", "set sway Circulate2 speed 40", "set sway Circulate2 howMuch 20");
		List<float> angles = Angles("sway", 2);
		// With howMuch 20, the angle sweeps between -20 and 0.
		Assert.InRange(angles.Min(), -21, -19);
		Assert.InRange(angles.Max(), -1, 1);
	}

	[Fact]
	public void ComeAndGoGoesOutAndBackOrRoundASquare() {
		Run("spawn line ComeAndGo", "set line ComeAndGo speed 2", "set line ComeAndGo direction 1,0", "set line ComeAndGo targetDistance 2", "wait 1");
		// At speed 2 the object reaches x 2 after one second and is back near 0 a second later.
		Assert.InRange(Spawned("line").position.x, 1.9f, 2.1f);
		Run("wait 1");
		Assert.InRange(Spawned("line").position.x, -0.1f, 0.2f);
		Run("spawn square ComeAndGo", "set square ComeAndGo speed 2", "set square ComeAndGo direction 1,0", "set square ComeAndGo targetDistance 2", "set square ComeAndGo isSquare true", "wait 2");
		// In square mode, 4 units of travel take it 2 right and then 2 down to (2,-2), and two
		// more seconds bring it back to the origin.
		Assert.InRange(Spawned("square").position.x, 1.9f, 2.1f);
		Assert.InRange(Spawned("square").position.y, -2.1f, -1.9f);
		Run("wait 2");
		Assert.InRange(Spawned("square").position.magnitude, 0, 0.2f);
	}

	[Fact]
	public void MoveContainerMovesUntilItPassesItsLimit() {
		Run("spawn floor", "set floor Transform position 0,-1", "spawn box MoveContainer", "set box MoveContainer speed 2", "set box MoveContainer direction 0,-1", "set box MoveContainer limit floor", "wait 0.45");
		// Moving down at 2 units a second from 0, the box is near -0.9 at 0.45 s and is gone once
		// it passes the floor at -1.
		Assert.InRange(Spawned("box").position.y, -0.95f, -0.85f);
		Run("wait 0.1");
		Assert.Null(GameObject.Find("box"));
	}

	[Fact]
	public void MoveInCircleGoesRoundTheOriginOnceInTenOverSpeedSeconds() {
		Run("spawn orbit MoveInCircle", "set orbit MoveInCircle speed 2", "set orbit MoveInCircle radius 3", "wait 1.25");
		// At speed 2 a lap takes 10 / 2 = 5 s: a quarter lap, 1.25 s, puts the object at (0,3),
		// and the full 5 s puts it at (3,0).
		Assert.InRange(Spawned("orbit").position.x, -0.1f, 0.1f);
		Assert.InRange(Spawned("orbit").position.y, 2.9f, 3.1f);
		Run("wait 3.75");
		Assert.InRange(Spawned("orbit").position.x, 2.9f, 3.1f);
	}

	[Fact]
	public void DestroyWhenRemovesTheObjectAfterItsLife() {
		Run("spawn spark DestroyWhen", "set spark DestroyWhen life 1", "wait 0.9");
		Assert.NotNull(GameObject.Find("spark"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("spark"));
	}

	[Fact]
	public void SetRotationToZeroKeepsAChildUprightUnderATurningParent() {
		Run("spawn wheel Circulate2", "set wheel Circulate2 speed 90", "set wheel Circulate2 howMuch 90", "spawn seat setRotationToZero", "set seat Transform parent wheel", "wait 0.5");
		// The parent wheel has swung to about -50 degrees, while the child seat's world angle
		// stays 0.
		Assert.InRange(Angles("wheel", 0.1f).Last(), -60, -40);
		Assert.Equal(0, Spawned("seat").eulerAngles.z, 3);
	}

	[Fact]
	public void ButtonOldFollowsTheTouchMessages() {
		Run("spawn label TextMesh", "spawn play ButtonOLD SpriteRenderer", "set play ButtonOLD upSprite up", "set play ButtonOLD downSprite down", "set play ButtonOLD haveText true", "set play ButtonOLD text label", "set play ButtonOLD upText Play", "set play ButtonOLD downText PLAY", "set play ButtonOLD downTextColor 1,0,0", "set play ButtonOLD upTextColor 1,1,1", "wait 0.1");
		SpriteRenderer sprite = Get<SpriteRenderer>("play");
		TextMesh label = Get<TextMesh>("label");
		Run("send play OnTouchDown", "send play OnTouchStay");
		Assert.Equal(new[] { "down", "PLAY" }, new[] { sprite.sprite.name, label.text });
		// While pressed, the button shows its down sprite and its text in red (green 0). Releasing
		// restores the up state, and exiting while pressed also restores it and clears both isDown
		// and isUp.
		Assert.Equal(0, label.color.g);
		Run("send play OnTouchUp");
		Assert.Equal(new[] { "up", "Play" }, new[] { sprite.sprite.name, label.text });
		Run("send play OnTouchDown", "send play OnTouchExit");
		Assert.Equal(new[] { "up", "Play" }, new[] { sprite.sprite.name, label.text });
		Assert.False(Get<ButtonOLD>("play").isDown || Get<ButtonOLD>("play").isUp);
	}
}
