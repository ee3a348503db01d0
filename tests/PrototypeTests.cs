/*
 * Loads the Prototypes scene and checks three things: the m pause menu, the walker's axis
 * movement, and the timing of the intro prototypes' clips, pulse logs and pad rumble.
 */
using UnityEngine;
using XInputDotNetPure;
using Xunit;

public class PrototypeTests {
	[Fact]
	public void MFreezesGameTimeUntilMOrResume() {
		Player.Start("load Prototypes\nframes 1\nkey m");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Player.Shows("Resume"));
		// With timeScale at 0, a 1 second wait leaves Time.time where it was.
		float time = Time.time;
		Player.More("wait 1");
		Assert.Equal(time, Time.time);
		Player.More("click Resume");
		Assert.Equal(1, Time.timeScale);
		Player.More("key m\nkey m");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Player.Shows("Resume"));
	}

	[Fact]
	public void TheWalkerMovesAlongItsFacingByTheVerticalAxis() {
		Player.Start("load Prototypes\nframes 1\nhold w\nwait 1\nrelease w");
		Transform walker = GameObject.Find("Walker").transform;
		// One second of w gives z 3, so 3 units per second; 0.5 second of s then takes it back to
		// 1.5.
		Assert.Equal(3f, walker.position.z, 3);
		Player.More("hold s\nwait 0.5\nrelease s");
		Assert.Equal(1.5f, walker.position.z, 3);
	}

	[Fact]
	public void TheIntroPrototypesPlayTheirClipAndLogThePulsesInTime() {
		string output = Player.Start("load Prototypes\npad connect\nwait 38");
		Assert.Contains("play intro narration on Intro\n", output);
		Assert.Contains("play intro narration on Intro2\n", output);
		Assert.DoesNotContain("pulse", output);
		// The frames go on while a pulse rumbles.
		output = Player.More("wait 0.6");
		Assert.Equal(1f, GamePad.RightMotor);
		output += Player.More("wait 9.4");
		string[] pulses = { "forward", "backward", "left", "right", "stop" };
		int at = 0;
		// Each pulse must be logged twice, and each first occurrence must come after the previous
		// pulse's, which fixes the order from forward to stop.
		foreach (string pulse in pulses) {
			Assert.Equal(2, Player.Count(output, "Start " + pulse + " pulse!"));
			int next = output.IndexOf("Start " + pulse + " pulse!");
			Assert.True(next > at);
			at = next;
		}
		Assert.Contains("vibration One 0 1", output);
		Assert.Contains("vibration One 1 0", output);
	}
}
