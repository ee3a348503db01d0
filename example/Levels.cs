/*
 * The levels, built in code as a scene file would hold them, with the names that the scripts look
 * up. Art and sound are blank, named placeholders. In both game levels the rover starts facing +z
 * at the start that DEATH names; each event spot lies a few seconds' walk from there.
 */
using UnityEngine;

public static class Levels {
	public static void Register() {
		// Each name maps to a builder that Engine.Load calls after clearing every object, so a
		// level always rebuilds from nothing. Register has to run before the first load, or Load
		// prints "no level" and builds nothing.
		Engine.levels["Title"] = Title;
		Engine.levels["Level Intro1"] = Intro1;
		Engine.levels["Level B1"] = B1;
		Engine.levels["Credits Menu"] = delegate { Make("Credits").AddComponent<BackButton>(); };
		Engine.levels["Prototypes"] = Prototypes;
	}

	/// <summary>
	/// Every object starts at height 0.05, inside the unit-high boxes that Box makes, which span y
	/// -0.45 to 0.55. Setting a parent only links the hierarchy for path lookups and
	/// GetComponentsInChildren. This engine never moves a child with its parent, so x and z are
	/// always world positions.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0) {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, 0.05f, z);
		if (parent != null) obj.transform.parent = parent.transform;
		return obj;
	}

	static Texture2D Texture(string name) { return new Texture2D { name = name }; }
	/// <summary>
	/// A clip holds only a name and a length, and the length is what stops or wraps a playing
	/// source. The 0.2 s pager beep, for example, stops after 10 frames of 0.02 s.
	/// </summary>
	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	static AudioSource Source(GameObject obj, AudioClip clip) {
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	/// <summary>
	/// Scale gives the box's full size centred on the object, as Transform.Holds reads it: width 5
	/// and depth 1 at z 16 cover z 15.5 to 16.5. A solid box refuses CharacterController steps into
	/// it, while a trigger box raises enter, stay and exit messages instead.
	/// </summary>
	static void Box(GameObject obj, bool trigger, float width, float depth) {
		obj.AddComponent<BoxCollider>().isTrigger = trigger;
		obj.transform.localScale = new Vector3(width, 1, depth);
	}

	/// <summary>
	/// Each clip gets its own AudioSource, in argument order, so GetComponent&lt;AudioSource&gt; on
	/// the trigger returns the first clip's source.
	/// </summary>
	static GameObject Trigger(string name, GameObject parent, float x, float z, float width, float depth, params AudioClip[] clips) {
		GameObject obj = Make(name, parent, x, z);
		Box(obj, true, width, depth);
		foreach (AudioClip clip in clips) Source(obj, clip);
		return obj;
	}

	/// <summary>
	/// The title level has the console objects by name, but only the credits and instructions
	/// viewers carry scripts. The music starts during the load, so its play line prints before the
	/// level line.
	/// </summary>
	static void Title() {
		Make("ConsoleCamera");
		InstructionsView();
		GameObject credits = Make("ConsoleCreditsView");
		credits.AddComponent<CreditsViewer>();
		credits.AddComponent<Renderer>();
		Make("GUITest");
		Make("ConsoleSecurityView");
		GameObject title = Make("Title");
		TitleScript script = title.AddComponent<TitleScript>();
		script.StartLevel = "Level Intro1";
		script.introClip = Source(title, Clip("intro", 4));
		script.music = Source(title, Clip("title music", 30));
		script.music.loop = true;
		script.music.Play();
		script.mainLight = title.AddComponent<Light>();
	}

	static void InstructionsView() {
		GameObject view = Make("ConsoleInstructionsView");
		InstructionsViewer viewer = view.AddComponent<InstructionsViewer>();
		// This source has no clip, so Play on it does nothing until a clip is assigned.
		Source(view, null);
		viewer.InstructionsPages = new Texture2D[] { Texture("instructions page 1"), Texture("instructions page 2"), Texture("instructions page 3") };
		view.AddComponent<Renderer>().material.mainTexture = viewer.InstructionsPages[0];
		viewer.instructionAudio1 = Clip("instructions 1", 8);
		viewer.instructionAudio2 = Clip("instructions 2", 8);
		viewer.instructionAudio3 = Clip("instructions 3", 22);
		viewer.instructionAudio4 = Clip("instructions 4", 8);
	}

	// The console and the building that both game levels share.
	static void Building(float startX, float startZ, float exitX, float exitZ) {
		GameObject console = Make("GUITest");
		GuiScript gui = console.AddComponent<GuiScript>();
		gui.Cameras = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Camera i stands at x 6i, z 12, so cameras 1 to 4 are at x 0, 6, 12 and 18. Each
			// one's UpperIcon child is what a mouse path such as "Security Camera 2/UpperIcon"
			// names.
			gui.Cameras[i] = Make("Security Camera " + (i + 1), null, 6 * i, 12);
			GameObject icon = Make("UpperIcon", gui.Cameras[i]);
			icon.AddComponent<CameraController>();
			icon.AddComponent<Renderer>();
		}
		gui.MuzakClips = new AudioClip[] { Clip("muzak 1", 60), Clip("muzak 2", 60), Clip("muzak 3", 60), Clip("muzak 4", 60) };
		gui.MuzakNames = new string[] { "Elevator Waltz", "Lobby Swing", "Hold Music", "Closing Time" };
		gui.Speakers = new AudioSource[2];
		for (int i = 0; i < 2; i++) {
			GameObject speaker = Make("Speaker " + (i + 1), null, 12 * i, 5);
			// Both speakers hold muzak 1 and loop, but nothing starts them here.
			gui.Speakers[i] = Source(speaker, gui.MuzakClips[0]);
			gui.Speakers[i].loop = true;
			GameObject icon = Make("Icon", speaker);
			icon.AddComponent<SpeakerController>();
			icon.AddComponent<Renderer>();
		}
		gui.LEDon = Texture("LEDon");
		gui.LEDoff = Texture("LEDoff");
		gui.Songoff = Texture("Songoff");
		gui.toRoverPostit = Texture("toRoverPostit");
		gui.toRoverPostitNoXbox = Texture("toRoverPostitNoXbox");
		gui.toObserverPostit = Texture("toObserverPostit");
		gui.SecCamFont = new Font { name = "SecCamFont" };
		gui.SecCam = Make("SecCam").AddComponent<Camera>();
		gui.BlueprintCam = Make("BlueprintCam").AddComponent<Camera>();
		gui.mainLight = Make("Main Light").AddComponent<Light>();

		Make("ConsoleCamera");
		InstructionsView();
		AudioClip pager = Clip("pager beep", 0.2f);
		Observer observer = Make("ConsoleSecurityView").AddComponent<Observer>();
		observer.pagerAudio = pager;
		observer.directionsAudio1 = Clip("directions 1", 1);
		observer.directionsAudio2 = Clip("directions 2", 1);
		observer.directionsAudio3 = Clip("directions 3", 1);
		observer.directionsAudio4 = Clip("directions 4", 1);
		observer.directionsAudio5 = Clip("directions 5", 1);
		observer.pauseAudio = Clip("pause", 3);
		Make("SecurityCameraDetails").AddComponent<GUIText>();

		GameObject outgoing = Make("LEDs-outgoing"), incoming = Make("LEDs-incoming"), songs = Make("Muzak-Buttons");
		for (int i = 1; i <= 5; i++) {
			GameObject led = Make("LED" + i, outgoing);
			led.AddComponent<LEDoutgoing>();
			led.AddComponent<Renderer>();
			// Incoming LEDs share the outgoing LEDs' names under another parent, so a path needs
			// its parent part to tell them apart. Only the outgoing ones get a script.
			Make("LED" + i, incoming).AddComponent<Renderer>();
		}
		for (int i = 1; i <= 4; i++) {
			GameObject song = Make("Song" + i, songs);
			song.AddComponent<MuzakControl>();
			song.AddComponent<Renderer>();
		}
		Make("MapIcon").AddComponent<Renderer>();

		GameObject rover = Make("KopyKat_v5");
		rover.transform.position = new Vector3(startX, 0.06f, startZ);
		rover.AddComponent<CharacterController>();
		rover.AddComponent<Animator>();
		// The pager source is added first, so GetComponent<AudioSource> on the rover gives it
		// rather than the bump source.
		Source(rover, pager);
		Source(rover, Clip("bump", 0.5f));
		rover.AddComponent<Rover>();
		rover.AddComponent<XInputTest>();
		rover.AddComponent<DEATH>();

		GameObject marker = Make("PlayerMarker");
		marker.AddComponent<PlayerSphere>();
		Make("Sphere", marker).AddComponent<Renderer>();
		Make("Arrow", marker).AddComponent<Renderer>();

		// The exit is a 2 by 2 trigger centred on the given point: in Intro1, (1, 10) covers x 0
		// to 2 and z 9 to 11.
		Trigger("Exit", null, exitX, exitZ, 2, 2, Clip("stairs", 3)).AddComponent<Exit>();
	}

	// Start (2.5, 7). The intro wall stands ahead at z 16.5; the scene 3 strip is reached by turning
	// back to z 2.5 and heading +x to x 23; the scene 4 spot lies at (7.5, 10) on the way back, and
	// the exit beyond it, further along -x.
	// The events are built first, so that their script updates before the console's.
	static void Intro1() {
		// A 5.1 square around (2.8, 15) covers z 12.45 to 17.55, so the rover starting at z 7
		// stays outside it until it has walked about 5.5 units ahead.
		GameObject events = Trigger("Intro1 Events", null, 2.8f, 15, 5.1f, 5.1f);
		Source(events, null);
		Intro1_Events intro = events.AddComponent<Intro1_Events>();
		intro.eventAudio1 = Clip("scene 1", 55);
		intro.eventAudio2 = Clip("scene 2", 40);
		intro.eventAudio3 = Clip("scene 3", 90);
		intro.eventAudio4 = Clip("scene 4", 5);
		intro.eventAudio5 = Clip("scene 5", 10);
		intro.eventAudio5v2 = Clip("scene 5 end", 5);
		Building(2.5f, 7, 1, 10);

		GameObject pieces = Make("Map Pieces"), walls = Make("Walls", pieces);
		// The bump trigger spans z 15.5 to 16.5, just short of the solid wall at z 16.5 to 17.5. A
		// rover walking +z is therefore inside the trigger when the wall stops it.
		Trigger("Wall-Introbump", walls, 2.5f, 16, 5, 1).AddComponent<BumpObject>();
		Box(Make("Wall-Intro", walls, 2.5f, 17), false, 5, 1);
		Make("Door-Double-Closed-Pass1", Make("Doors", pieces), 20, 2.5f).AddComponent<Renderer>();
		Make("Ceiling-door-open", Make("Roof-MapBase", pieces), 20, 2.5f).AddComponent<Renderer>();
	}

	// Start (7.5, 0.5). Ahead along +z: the warning, danger and death zones; to the right the cat
	// against a wall; to the left the exit.
	static void B1() {
		Building(7.5f, 0.5f, 1, 0.5f);
		Make("B1 Events").AddComponent<B1_Events>();
		// The cat trigger covers x 9.5 to 10.5 and the solid cat wall starts at x 10.5. A rover
		// stopped by the wall is still inside the cat's trigger, because Holds counts the edge.
		GameObject cat = Trigger("Cat", null, 10, 0.5f, 1, 1, Clip("meow", 1));
		cat.AddComponent<BumpObject>();
		cat.AddComponent<CubeFaceCat>();
		Box(Make("Cat Wall", null, 11, 0.5f), false, 1, 1);

		// Going +z from the start at z 0.5, the zones lie at z 2 to 4 (warning), 5 to 6 (danger)
		// and 7 to 9 (death). Each is 3 wide over x 6 to 9, with a one-unit gap between them.
		Trigger("Zone-Danger", null, 7.5f, 5.5f, 3, 1, Clip("creak", 1)).AddComponent<ZoneDanger>();
		Trigger("Zone-Warning", null, 7.5f, 3, 3, 2, Clip("loud creak", 1), Clip("breathing", 4)).AddComponent<ZoneWarning>();
		Trigger("Zone-Death", null, 7.5f, 8, 3, 2, Clip("floor breaking", 2)).AddComponent<ZoneDeath>();
	}

	/// <summary>
	/// This level has no console and no boxes, so the walker's SimpleMove never meets a solid box.
	/// Both intro scripts get the same 50 s narration, on separate objects.
	/// </summary>
	static void Prototypes() {
		GameObject walker = Make("Walker");
		walker.AddComponent<CharacterController>();
		walker.AddComponent<SimpleMove>();
		GameObject first = Make("Intro");
		first.AddComponent<intro>().introClip = Source(first, Clip("intro narration", 50));
		GameObject second = Make("Intro2");
		second.AddComponent<intro2>().introClip = Source(second, Clip("intro narration", 50));
		Make("PauseMenu").AddComponent<Pause>();
	}
}
