/*
 * The program's start: it does the host's part that a scene file and a player would. It loads the
 * Title level, then reads commands from standard input, one a line (shared/HOST.md lists them).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using XInputDotNetPure;

public static class Program {
	public static void Main() {
		Run(Console.In);
	}

	/// <summary>
	/// Register must come before Load, which looks the level name up. Taking a TextReader lets a
	/// caller feed commands from a string as well as from standard input.
	/// </summary>
	public static void Run(TextReader input) {
		Levels.Register();
		Engine.Load("Title");
		Commands(input);
	}

	public static void Commands(TextReader input) {
		string line;
		while ((line = input.ReadLine()) != null) {
			// Text after # is dropped and blank lines are skipped, so "key p # pause" runs as "key
			// p".
			line = line.Split('#')[0].Trim();
			if (line.Length > 0) Command(line);
		}
	}

	static void Command(string line) {
		// Splitting at the first space only keeps any spaces in the argument, so "mouse Security
		// Camera 2/UpperIcon" passes the whole path.
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			// LoadLevel only records the name. This frame runs on the old level and loads the new
			// one at its end, so the new scripts' Start runs in the next frame.
			case "load": Application.LoadLevel(arg); Engine.Frame(); break;
			case "frames": Frames(int.Parse(arg)); break;
			// Seconds become 0.02 s frames, rounded, so "wait 5.6" runs 280 frames. The count
			// ignores Time.timeScale: at a scale of 0.5 those frames cover only 2.8 s of game
			// time.
			case "wait": Frames((int)Math.Round(float.Parse(arg) / 0.02f)); break;
			// The key is down for one frame, where GetKeyDown sees it, then up for one frame,
			// where GetKeyUp sees it.
			case "key":
				Input.held.Add(arg);
				Engine.Frame();
				Input.held.Remove(arg);
				Engine.Frame();
				break;
			case "hold": Input.held.Add(arg); break;
			case "release": Input.held.Remove(arg); break;
			case "click": Click(arg); break;
			case "mouse": Mouse(arg); break;
			case "pad": Pad(arg.Split(' ')); break;
			case "gui":
				foreach (GUIElement element in GUI.drawn) Console.WriteLine(element.kind + " " + element.rect + " " + element.text);
				break;
			case "show": Show(arg); break;
			case "status":
				Console.WriteLine("level " + Application.loadedLevelName + ", time " + Time.time.ToString("F2") + ", time scale " + Time.timeScale);
				break;
			default: Console.WriteLine("unknown command " + line); break;
		}
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static void Click(string text) {
		// The list searched is what the last frame's OnGUI drew. The click aims at that button's
		// centre, and GUI.Button takes it during the next frame's OnGUI.
		GUIElement button = GUI.drawn.FirstOrDefault(e => e.kind == "button" && e.text == text);
		if (button == null) {
			Console.WriteLine("no button " + text);
			return;
		}
		GUI.click = new Vector2(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
		Engine.Frame();
	}

	static void Mouse(string path) {
		// The next frame sends OnMouseDown to the object's scripts before Update, then clears the
		// target.
		Engine.mouseTarget = GameObject.Find(path);
		if (Engine.mouseTarget == null) Console.WriteLine("no object " + path);
		else Engine.Frame();
	}

	static void Pad(string[] words) {
		switch (words[0]) {
			case "connect": GamePad.Pad.IsConnected = true; break;
			case "disconnect": GamePad.Pad.IsConnected = false; break;
			case "press":
			case "release":
				// The struct is boxed so that reflection's SetValue changes the boxed copy, which
				// is then copied back; "pad press A", for example, sets field A to Pressed.
				object buttons = GamePad.Pad.Buttons;
				typeof(GamePadButtons).GetField(words[1]).SetValue(buttons, words[0] == "press" ? ButtonState.Pressed : ButtonState.Released);
				GamePad.Pad.Buttons = (GamePadButtons)buttons;
				break;
			case "trigger":
				// Pad is a static field, so these nested struct fields change in place.
				if (words[1] == "left") GamePad.Pad.Triggers.Left = float.Parse(words[2]);
				else GamePad.Pad.Triggers.Right = float.Parse(words[2]);
				break;
			case "stick": GamePad.Pad.ThumbSticks.Left.Y = float.Parse(words[1]); break;
			default:
				GamePadState pad = GamePad.Pad;
				Console.WriteLine("pad connected " + pad.IsConnected + ", buttons A " + pad.Buttons.A + " B " + pad.Buttons.B
					+ " X " + pad.Buttons.X + " Y " + pad.Buttons.Y + " Start " + pad.Buttons.Start + " Back " + pad.Buttons.Back
					+ ", triggers " + pad.Triggers.Left + " " + pad.Triggers.Right + ", stick " + pad.ThumbSticks.Left.Y
					+ ", motors " + GamePad.LeftMotor + " " + GamePad.RightMotor);
				break;
		}
	}

	static void Show(string path) {
		GameObject obj = GameObject.Find(path);
		if (obj == null) {
			Console.WriteLine("no object " + path);
			return;
		}
		Console.WriteLine(obj.name + ": position " + obj.transform.position + ", rotation " + obj.transform.rotation);
		Renderer renderer = obj.renderer;
		if (renderer != null) {
			Console.WriteLine("  renderer " + (renderer.enabled ? "on" : "off") + ", texture " + Name(renderer.material.mainTexture)
				+ ", shader " + Name(renderer.material.shader));
		}
		foreach (AudioSource source in obj.GetComponents<AudioSource>()) {
			Console.WriteLine("  audio " + Name(source.clip) + ", playing " + source.isPlaying + ", time " + source.time.ToString("F2")
				+ ", mute " + source.mute + ", volume " + source.volume);
		}
		foreach (Light light in obj.GetComponents<Light>()) {
			Console.WriteLine("  light colour (" + light.color.r + ", " + light.color.g + ", " + light.color.b + "), intensity " + light.intensity);
		}
		foreach (Camera camera in obj.GetComponents<Camera>()) Console.WriteLine("  camera " + (camera.enabled ? "on" : "off"));
		foreach (GUIText text in obj.GetComponents<GUIText>()) Console.WriteLine("  text " + text.text);
		foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>()) {
			// Only public instance fields that the script's own class declares are listed, so
			// inherited ones such as enabled are left out.
			FieldInfo[] fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			Console.WriteLine("  " + script.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + " " + Value(f.GetValue(script)))));
		}
	}

	static string Name(UnityEngine.Object obj) {
		// A component prints as its object's name, so a Camera field shows the name of the object
		// that holds it.
		if (obj is Component) return ((Component)obj).gameObject.name;
		return obj == null ? "none" : obj.name;
	}

	static string Value(object value) {
		if (value is UnityEngine.Object) return Name((UnityEngine.Object)value);
		// Arrays list their items through Value, so an array of textures prints as texture names.
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Value)) + "]";
		return value == null ? "none" : value.ToString();
	}
}
