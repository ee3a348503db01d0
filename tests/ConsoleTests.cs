/*
 * Runs the two game levels through the host's text commands and checks how the console behaves. It
 * covers pausing by key, by button and by event, and the instruction clips and pages. It also
 * covers paging beeps and how they turn the speakers down, the camera and speaker icons, the song
 * buttons, and the post-it that changes once a pad is connected. Each test reads script fields,
 * object textures and the GUI listing through Player. It also matches lines in the printed output,
 * such as those that AudioSource.Play writes as "play clip on object".
 */
using UnityEngine;
using Xunit;

public class ConsoleTests {
	/// <summary>
	/// The load command's own frame builds the level, and the 20 frames after it run the scripts'
	/// Start and their first updates before any check.
	/// </summary>
	const string B1 = "load Level B1\nframes 20\n";

	static GuiScript Console() { return Player.Get<GuiScript>("GUITest"); }
	static Observer Observer() { return Player.Get<Observer>("ConsoleSecurityView"); }
	static InstructionsViewer Viewer() { return Player.Get<InstructionsViewer>("ConsoleInstructionsView"); }
	static AudioSource Speaker(int i) { return Player.Get<AudioSource>("Speaker " + i); }

	[Fact]
	public void PPausesToTheInstructionsBoardAndResumesAsDoTheButtons() {
		string output = Player.Start(B1 + "key p");
		GuiScript gui = Console();
		Assert.True(gui.gamePaused);
		Assert.False(gui.SecCam.enabled);
		Assert.False(gui.BlueprintCam.enabled);
		Assert.Equal(1f, gui.mainLight.color.g);
		// A w of 1, to three decimals, means the console camera has turned back to no rotation.
		Assert.Equal(1f, Player.Get<Transform>("ConsoleCamera").rotation.w, 3);
		Assert.Contains("play pause on KopyKat_v5", output);
		Player.More("key p");
		Assert.False(gui.gamePaused);
		Assert.True(gui.SecCam.enabled);
		Assert.True(gui.BlueprintCam.enabled);
		Player.More("click Instructions\nframes 1");
		Assert.True(gui.gamePaused);
		Player.More("click Exit\nframes 1");
		Assert.False(gui.gamePaused);
	}

	[Fact]
	public void PIsIgnoredWhileAnEventOverridesThePause() {
		string output = Player.Start("load Level Intro1\nframes 2\nkey p");
		Assert.True(Console().overridePause);
		Assert.True(Console().SecCam.enabled);
		Assert.DoesNotContain("play pause", output);
	}

	[Fact]
	public void BackspacePlaysTheInstructionClipsInTurnAndResumingStopsThem() {
		string output = Player.Start(B1 + "key backspace");
		Assert.True(Console().gamePaused);
		Assert.True(Player.Shows("PAUSED (Press P to Resume)"));
		Assert.Contains("play instructions 1 on ConsoleInstructionsView", output);
		Assert.Contains("play instructions 2 on ConsoleInstructionsView", Player.More("key backspace"));
		// "wait 5.6" runs 280 frames of 0.02 s. The instructions source is then not playing but
		// keeps a time of 5.5 s or more. Pause leaves time as it is, while Stop resets it to 0.
		output = Player.More("key backspace\nwait 5.6");
		AudioSource audio = Player.Get<AudioSource>("ConsoleInstructionsView");
		Assert.False(audio.isPlaying);
		Assert.True(audio.time >= 5.5f);
		Assert.Contains("Start page!", output);
		Assert.Contains("play instructions 4 on ConsoleInstructionsView", Player.More("key n"));
		Assert.Contains("play instructions 1 on ConsoleInstructionsView", Player.More("key backspace\nframes 1"));
		Player.More("key p");
		Assert.False(Console().gamePaused);
		Assert.False(audio.isPlaying);
		Assert.Equal(0, Viewer().activateInstructions);
		// Paused with P, clip 3's first demo page is sent once and the clip goes on.
		output = Player.More("key p\nkey backspace\nkey backspace\nkey backspace\nwait 6.5");
		Assert.Equal(1, Player.Count(output, "initialize new paging sequence"));
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void ClearsPendingPagesAtOnceWhenTheRoverHasNoPager() {
		string output = Player.Start("load Level Intro1\nframes 2\nkey n\nframes 2\nkey n\nframes 20\nkey up\nframes 5");
		Assert.Contains("End page!", output);
		Assert.DoesNotContain("Page toggling on!", output);
		Assert.DoesNotContain("play directions", output);
		Assert.Equal(0, Observer().pageState);
	}

	[Fact]
	public void ClickingACameraIconMovesTheSecurityCameraToIt() {
		// Find matches a path from its end, so "Security Camera 2/UpperIcon" picks the icon under
		// that camera and not the one under camera 1.
		Player.Start(B1 + "mouse Security Camera 2/UpperIcon");
		Assert.Equal(GameObject.Find("Security Camera 2").transform.position, Console().SecCam.transform.position);
		Assert.Equal("LEDon", Player.Texture("Security Camera 2/UpperIcon"));
		Assert.Equal("LEDoff", Player.Texture("Security Camera 1/UpperIcon"));
		Assert.Equal("Security Camera 2", Player.Get<GUIText>("SecurityCameraDetails").text);
	}

	[Fact]
	public void SpeakerIconsMuteAndPausingSilencesEverySpeakerUntilResumed() {
		Player.Start(B1 + "mouse Speaker 1/Icon");
		Assert.True(Speaker(1).mute);
		Assert.Equal("Songoff", Player.Texture("Speaker 1/Icon"));
		Player.More("key p");
		Assert.True(Speaker(2).mute);
		Assert.False(Speaker(1).isPlaying || Speaker(2).isPlaying);
		Player.More("key p");
		Assert.True(Speaker(1).mute);
		Assert.False(Speaker(2).mute);
		Assert.True(Speaker(2).isPlaying);
		Player.More("mouse Speaker 1/Icon");
		Assert.False(Speaker(1).mute);
		Assert.Equal("LEDon", Player.Texture("Speaker 1/Icon"));
	}

	[Fact]
	public void ASongButtonLoopsItsClipOnEverySpeakerAndLightsTheButton() {
		Player.Start(B1 + "mouse Muzak-Buttons/Song3\nframes 1");
		for (int i = 1; i <= 2; i++) {
			Assert.Equal("muzak 3", Speaker(i).clip.name);
			Assert.True(Speaker(i).loop && Speaker(i).isPlaying);
		}
		Assert.Equal("LEDon", Player.Texture("Muzak-Buttons/Song3"));
		Assert.Equal("Songoff", Player.Texture("Muzak-Buttons/Song1"));
	}

	[Fact]
	public void ConsoleClicksDoNothingWhilePaused() {
		Player.Start(B1 + "key p\nmouse Security Camera 3/UpperIcon\nmouse Speaker 1/Icon\nmouse Muzak-Buttons/Song2\n"
			+ "mouse LEDs-outgoing/LED2\nkey p\nframes 20");
		// All four clicks came while the game was paused. So after resuming and 20 frames, the
		// camera text, speaker, song and paging are still as the level built them.
		Assert.Equal("Security Camera 1", Player.Get<GUIText>("SecurityCameraDetails").text);
		Assert.False(Speaker(1).mute);
		Assert.Equal("muzak 1", Speaker(1).clip.name);
		Assert.Equal(0, Observer().pageState);
	}

	[Fact]
	public void AnArrowKeyOrAnLedSendsThatManyBeepsWithTheSpeakersTurnedDown() {
		string output = Player.Start(B1 + "key up");
		Assert.Contains("play pager beep on KopyKat_v5", output);
		Assert.Equal("LEDon", Player.Texture("LEDs-outgoing/LED1"));
		Assert.True(Player.Shows("1"));
		// Volume is compared to 4 decimals: 0.2 while the page goes out, and 1 again once it is
		// over.
		Assert.Equal(0.2f, Speaker(1).volume, 4);
		// "wait 1" runs 50 frames, after which the single-beep page is expected to have finished.
		Player.More("wait 1");
		Assert.Equal(0, Observer().pageState);
		Assert.Equal("LEDoff", Player.Texture("LEDs-outgoing/LED1"));
		Assert.Equal(1f, Speaker(1).volume, 4);
		output = Player.More("mouse LEDs-outgoing/LED3\nframes 1");
		Assert.Equal("LEDon", Player.Texture("LEDs-outgoing/LED3"));
		// The output of both commands is added together, so all three beeps of LED3 are counted,
		// even those printed in the first frame.
		output += Player.More("wait 2.5");
		Assert.Equal(3, Player.Count(output, "play pager beep on KopyKat_v5"));
	}

	[Fact]
	public void ThePostItShowsTheKeyboardOrThePadKeys() {
		Player.Start(B1);
		Assert.True(Player.Shows("toRoverPostitNoXbox"));
		// "frames 2" lets the console's scripts run with the pad connected before the GUI listing
		// is checked.
		Player.More("pad connect\nframes 2");
		Assert.True(Player.Shows("toRoverPostit"));
		Assert.False(Player.Shows("toRoverPostitNoXbox"));
	}
}
