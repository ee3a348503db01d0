/*
 * Clicks through the title menu buttons and checks three things: the loads they print, the camera
 * turn for each panel, and which buttons are drawn.
 */
using UnityEngine;
using Xunit;

public class TitleTests {
	static Quaternion Camera() { return Player.Get<Transform>("ConsoleCamera").rotation; }

	[Fact]
	public void StartMutesTheMusicAndDimsTheLightWhileTheIntroPlaysThenLoadsTheStartLevel() {
		// 2.2 s after Start the scene is still Title, with the music muted and the light dimmed to
		// 0.5625; 2.5 s more prints the Intro1 load.
		string output = Player.Start("frames 1\nclick Start\nwait 2.2");
		TitleScript title = Player.Get<TitleScript>("Title");
		Assert.True(title.music.mute);
		Assert.Contains("play intro on Title", output);
		Assert.Equal(0.5625f, title.mainLight.intensity, 4);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Contains("level Level Intro1", Player.More("wait 2.5"));
	}

	[Fact]
	public void DemoLoadsTheStartLevelAtOnce() {
		Assert.Contains("level Level Intro1", Player.Start("frames 1\nclick Demo"));
	}

	[Fact]
	public void InstructionsPagesTheBoardSwitchesTheControllerAndExitsToTheTitle() {
		Player.Start("frames 1\nclick Instructions\nframes 1");
		// A w of 1 is the identity rotation used for the instructions board. Back on the menu, the
		// camera returns to x 0.7071, a quarter turn about x.
		Assert.Equal(1f, Camera().w, 3);
		Assert.Equal("instructions page 1", Player.Texture("ConsoleInstructionsView"));
		Player.More("click Next");
		Assert.Equal("instructions page 2", Player.Texture("ConsoleInstructionsView"));
		Player.More("click Prev");
		Assert.Equal("instructions page 1", Player.Texture("ConsoleInstructionsView"));
		Assert.True(Player.Shows("Keyboard"));
		// The controller button's label changes from Keyboard to Xbox Controller.
		Player.More("click Rover Controller\nframes 1");
		Assert.True(Player.Shows("Xbox Controller"));
		Player.More("click Exit\nframes 1");
		Assert.Equal(0.7071f, Camera().x, 3);
		Assert.True(Player.Shows("Start"));
	}

	[Fact]
	public void CreditsThenExitBringsTheTitleMenuBack() {
		Player.Start("frames 1\nclick Credits\nframes 1");
		CreditsViewer credits = Player.Get<CreditsViewer>("ConsoleCreditsView");
		Assert.Equal(1, credits.creditsOn);
		// Credits turns the camera a quarter turn about y (-0.7071) and hides the menu buttons
		// until Exit.
		Assert.Equal(-0.7071f, Camera().y, 3);
		Assert.False(Player.Shows("Start"));
		Player.More("click Exit\nframes 1");
		Assert.Equal(0, credits.creditsOn);
		Assert.Equal(0.7071f, Camera().x, 3);
		Assert.True(Player.Shows("Start"));
	}

	[Fact]
	public void BackOnTheCreditsMenuLoadsTheTitle() {
		Assert.Contains("level Title", Player.Start("load Credits Menu\nframes 1\nclick Back"));
	}
}
