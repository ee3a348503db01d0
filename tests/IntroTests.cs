/*
 * Plays the intro level through Player scene by scene and checks the printed log and object state
 * after each step. The first test depends on its steps running in order, because each More
 * continues from where the previous batch left the game. The walk durations decide where the rover
 * stops, so any change to speed or layout shifts them.
 */
using UnityEngine;
using Xunit;

public class IntroTests {
	/// <summary>
	/// Presses n twice and runs frames after each press; the tests then move the rover and expect
	/// the game to be unpaused.
	/// </summary>
	const string SkipScene = "key n\nframes 2\nkey n\nframes 3\n";

	static GuiScript Console() { return Player.Get<GuiScript>("GUITest"); }

	[Fact]
	public void TheScenesRunFromTheNarrationToTheExitAndLevelB1() {
		Player.Start("load Level Intro1\nframes 2");
		Assert.True(Console().overridePause);
		Assert.StartsWith("From you to player 2:\nHello!", Console().dialog);
		// A 6 second walk is enough to fire event 2, while the 4.6 second walk in the second test
		// is not.
		string output = Player.More(SkipScene + "hold w\nwait 6\nrelease w");
		Assert.Contains("Handle Intro Event! 2 1", output);
		Assert.Equal(0, Player.Get<Rover>("KopyKat_v5").isIntro);

		output = Player.More(SkipScene + "key d\nkey d\nhold w\nwait 7\nrelease w\nkey a\nhold w\nwait 10.3\nrelease w");
		Assert.Contains("Handle Intro Event! 3 1", output);
		Assert.True(Player.Get<Rover>("KopyKat_v5").havePager);
		Assert.Null(GameObject.Find("Map Pieces/Doors/Door-Double-Closed-Pass1"));
		Assert.True(GameObject.Find("Map Pieces/Roof-MapBase/Ceiling-door-open").renderer.enabled);
		// Scene 3's five demo pages: the Observer starts each, and the rover hears every beep.
		output = "";
		// Each More here runs one frame, so the muted-while-playing check runs on every frame; the
		// counts below expect 15 beeps against 5 sequences.
		AudioSource pager = Player.Get<AudioSource>("KopyKat_v5");
		for (int frame = 0; frame < 3500; frame++) {
			output += Player.More("frames 1");
			Assert.False(pager.isPlaying && pager.mute);
		}
		Assert.Equal(5, Player.Count(output, "initialize new paging sequence"));
		Assert.Equal(15, Player.Count(output, "play pager beep on KopyKat_v5"));
		Assert.StartsWith("From you to player 2:\nA good way", Console().dialog);

		output = Player.More(SkipScene + "key up\nwait 2");
		Assert.False(Console().gamePaused);
		Assert.Contains("play directions 1 on KopyKat_v5", output);
		Assert.Contains("play pager beep on KopyKat_v5", output);

		output = Player.More("key a\nhold w\nwait 3.75\nrelease w\nkey a\nhold w\nwait 6.5\nrelease w\nframes 2");
		Assert.Contains("Handle Intro Event! 4 1", output);
		Assert.Equal("Security Camera 4", Player.Get<GUIText>("SecurityCameraDetails").text);

		// The 20 second wait leaves time for the scene 5 ending, the stairs and the load of Level
		// B1.
		output = Player.More(SkipScene + "hold w\nwait 4.2\nrelease w\nwait 20");
		Assert.Contains("Handle Intro Event! 5 1", output);
		Assert.Contains("play scene 5 end on Intro1 Events", output);
		Assert.Contains("play stairs on Exit", output);
		Assert.Contains("level Level B1", output);
	}

	[Fact]
	public void WalkingIntoTheEventSpotWithoutPushingTheWallStartsNothing() {
		string output = Player.Start("load Level Intro1\nframes 2\n" + SkipScene + "hold w\nwait 4.6\nrelease w\nwait 3");
		Assert.DoesNotContain("Handle Intro Event! 2 1", output);
		Assert.False(Console().gamePaused);
		Assert.Equal(1, Player.Get<Rover>("KopyKat_v5").isIntro);
	}

	[Fact]
	public void SkipIntroLoadsLevelB1() {
		Assert.Contains("level Level B1", Player.Start("load Level Intro1\nframes 2\nclick Skip Intro"));
	}
}
