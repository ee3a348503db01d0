/*
 * Loads Level B1 and lets 20 frames pass. It then drives the rover with keys and pad commands and
 * checks movement, turn limits, pad takeover, collisions, hazard zones, deaths and respawns, the
 * exit and the map markers. Positions are read back from the scene after each More, so each
 * assertion sees the state after that batch.
 */
using UnityEngine;
using Xunit;

public class RoverTests {
	const string B1 = "load Level B1\nframes 20\n";

	static Rover Rover() { return Player.Get<Rover>("KopyKat_v5"); }
	static Vector3 Position() { return GameObject.Find("KopyKat_v5").transform.position; }

	[Fact]
	public void KeysWalkRunBackTurnAndLightTheIncomingPages() {
		// The rover must reach z 1.5 after 0.5 s of w and z 0.5 after 0.5 s of s, a backward step
		// of 1. Holding space for 0.1 s adds 0.6, which is the 6 per second curSpeed the pad A
		// test expects.
		Player.Start(B1 + "hold w\nwait 0.5\nrelease w");
		Assert.Equal(1.5f, Position().z, 3);
		Player.More("hold s\nwait 0.5\nrelease s");
		Assert.Equal(0.5f, Position().z, 3);
		Player.More("hold space\nhold w\nwait 0.1\nrelease w\nrelease space");
		Assert.Equal(1.1f, Position().z, 3);
		Player.More("key d");
		Assert.Equal(1, Rover().rotateState);
		// A rotation.y of 0.7071 is sin 45°, which is a quarter turn about y.
		Assert.Equal(0.7071f, GameObject.Find("KopyKat_v5").transform.rotation.y, 3);
		Player.More("hold 1\nframes 1");
		Assert.Equal("LEDon", Player.Texture("LEDs-incoming/LED1"));
		Player.More("release 1\nframes 1");
		Assert.Equal("LEDoff", Player.Texture("LEDs-incoming/LED1"));
	}

	[Fact]
	public void TurnsComeNoOftenerThanEveryOneAndAHalfSecondsAndNotWhilePausedOrInSceneOne() {
		// With the trigger held, 1.4 s gives one turn and 1.6 s gives a second, which matches a
		// 1.5 second gap. After that, p pauses the game, so d does nothing.
		Player.Start(B1 + "pad connect\nframes 2\npad trigger right 1\nwait 1.4");
		Assert.Equal(1, Rover().rotateState);
		Player.More("wait 0.2\npad trigger right 0\npad disconnect\nframes 2");
		Assert.Equal(2, Rover().rotateState);
		Player.More("key p\nkey d");
		Assert.Equal(2, Rover().rotateState);
		// After restarting in Intro1 with the two n presses, the game is unpaused, yet d still
		// leaves rotateState at 0.
		Player.Start("load Level Intro1\nframes 2\nkey n\nframes 2\nkey n\nframes 3\nkey d");
		Assert.False(Player.Get<GuiScript>("GUITest").gamePaused);
		Assert.Equal(0, Rover().rotateState);
	}

	[Fact]
	public void AConnectedPadTakesOverUntilUnplugged() {
		// Connecting the pad sets userInput to 0, and disconnecting sets it back to 1. The stick
		// alone moves the rover past z 1.4 in 0.5 s.
		Player.Start(B1 + "pad connect\nframes 2\npad stick 1\nwait 0.5");
		InstructionsViewer viewer = Player.Get<InstructionsViewer>("ConsoleInstructionsView");
		Assert.Equal(0, viewer.userInput);
		Assert.True(Position().z > 1.4f);
		Player.More("pad press A\nframes 2");
		Assert.Equal(6f, Rover().curSpeed);
		Player.More("pad release A\npad stick 0\npad press X\npad press B\nframes 2");
		Assert.Equal("LEDon", Player.Texture("LEDs-incoming/LED1"));
		Assert.Equal("LEDon", Player.Texture("LEDs-incoming/LED2"));
		// The 1 second wait must cover the motor going to 1 and back to 0.
		string output = Player.More("pad release X\npad release B\nkey up\nwait 1");
		Assert.Contains("vibration One 0 1", output);
		Assert.Contains("vibration One 0 0", output);
		Player.More("pad press Start\nframes 2\npad release Start\nframes 1");
		Assert.True(Player.Get<GuiScript>("GUITest").gamePaused);
		// The second Start press unpauses the game before Back switches the instructions on.
		Player.More("pad press Start\nframes 2\npad release Start\npad press Back\nframes 2\npad release Back");
		Assert.Equal(1, viewer.activateInstructions);
		Player.More("pad disconnect\nframes 2");
		Assert.Equal(1, viewer.userInput);
	}

	[Fact]
	public void PushingAgainstTheCatBumpsRumblesAndMeows() {
		// Turning with d and walking 2.2 s pushes the rover into the cat. Another 1.5 s of pushing
		// must give at least one more meow.
		string output = Player.Start(B1 + "key d\nhold w\nwait 2.2");
		Assert.Contains("play meow on Cat", output);
		Assert.Contains("play bump on KopyKat_v5", output);
		Assert.Equal(1f, Player.Get<XInputTest>("KopyKat_v5").motor1);
		output += Player.More("wait 1.5\nrelease w");
		Assert.True(Player.Count(output, "play meow on Cat") >= 2);
	}

	[Fact]
	public void ZonesCreakAndTheDeathZoneDropsTheRoverAndRespawnsIt() {
		// Walking from the start reaches the warning zone within 1 s, and its second AudioSource
		// has stopped 1.1 s later. The danger zone creaks by 2.7 s, and by 3.5 s the rover is
		// below y 0 with the marker hidden. Two seconds after that it respawns at (7.5, 0.06,
		// 0.5).
		string output = Player.Start(B1 + "hold w\nwait 1");
		Assert.Contains("play loud creak on Zone-Warning", output);
		AudioSource breathing = GameObject.Find("Zone-Warning").GetComponents<AudioSource>()[1];
		Assert.True(breathing.isPlaying);
		output = Player.More("wait 1.1");
		Assert.False(breathing.isPlaying);
		Assert.Contains("play creak on Zone-Danger", Player.More("wait 0.6"));
		Player.More("wait 0.8\nrelease w");
		Assert.Equal(1, Player.Get<DEATH>("KopyKat_v5").death);
		Assert.True(Position().y < 0);
		Assert.False(GameObject.Find("PlayerMarker/Sphere").renderer.enabled);
		Assert.Contains("Died!", Player.More("wait 2"));
		Assert.Equal(new Vector3(7.5f, 0.06f, 0.5f), Position());
		Assert.Equal(1, Rover().dies);
	}

	[Fact]
	public void TheFirstTwoDeathsRespawnAndTheThirdLoadsTheCreditsMenu() {
		// Each cycle of a 4 s walk and a 2 s wait is one full death and respawn, so the third
		// cycle ends the run.
		Player.Start(B1 + "hold w\nwait 4\nrelease w\nwait 2");
		Assert.Equal(1, Rover().dies);
		Player.More("hold w\nwait 4\nrelease w\nwait 2");
		Assert.Equal(2, Rover().dies);
		Assert.Equal(new Vector3(7.5f, 0.06f, 0.5f), Position());
		Assert.Contains("level Credits Menu", Player.More("hold w\nwait 4\nrelease w\nwait 2"));
	}

	[Fact]
	public void ReachingTheExitWalksOnPlaysTheStairsAndLoadsTheNextLevel() {
		string output = Player.Start(B1 + "key a\nhold w\nwait 3\nrelease w");
		Assert.Contains("End level!", output);
		Assert.Contains("play stairs on Exit", output);
		Assert.Equal("Player 2 has finished the level!", Player.Get<GuiScript>("GUITest").dialog);
		Assert.True(Player.Get<GuiScript>("GUITest").gamePaused);
		// The rover keeps moving toward smaller x after the level ends, even though the game is
		// paused.
		float x = Position().x;
		Player.More("frames 5");
		Assert.True(Position().x < x);
		Assert.Contains("level Credits Menu", Player.More("wait 3"));
	}

	[Fact]
	public void LevelB1GivesThePagerTakesThePaAndBlinksTheMapIcon() {
		Player.Start("load Level B1\nframes 2");
		Assert.True(Rover().havePager);
		Assert.False(Player.Get<Observer>("ConsoleSecurityView").havePA);
		Renderer icon = GameObject.Find("MapIcon").renderer;
		Assert.False(icon.enabled);
		// Each 0.52 s wait must find the icon in the opposite state.
		Player.More("wait 0.52");
		Assert.True(icon.enabled);
		Player.More("wait 0.52");
		Assert.False(icon.enabled);
	}

	[Fact]
	public void TheMarkerFollowsFiveUnitsAboveTheRoverTurnedWithItAndBlinks() {
		Player.Start(B1 + "key d\nhold w\nwait 0.5\nrelease w\nframes 1");
		Transform marker = GameObject.Find("PlayerMarker").transform;
		Vector3 rover = Position();
		Assert.Equal(new Vector3(rover.x, rover.y + 5, rover.z), marker.position);
		Assert.Equal(GameObject.Find("KopyKat_v5").transform.rotation, marker.rotation);
		Renderer sphere = GameObject.Find("PlayerMarker/Sphere").renderer;
		bool shown = sphere.enabled;
		Assert.Equal(shown, GameObject.Find("PlayerMarker/Arrow").renderer.enabled);
		Player.More("wait 0.52");
		Assert.NotEqual(shown, sphere.enabled);
	}
}
