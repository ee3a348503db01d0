using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using XInputDotNetPure;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example as a player would: Start runs the program (Title first) with the commands,
// More goes on with further commands; both return what the game printed.
public static class Player {
	public static string Start(string commands) {
		Time.timeScale = 1;
		Input.held.Clear();
		GamePad.Pad = new GamePadState();
		GamePad.LeftMotor = GamePad.RightMotor = 0;
		return Capture(() => Program.Run(new StringReader(commands)));
	}

	public static string More(string commands) {
		return Capture(() => Program.Commands(new StringReader(commands)));
	}

	static string Capture(Action play) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			play();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Get<T>(string path) {
		return GameObject.Find(path).GetComponent<T>();
	}

	public static string Texture(string path) {
		return GameObject.Find(path).renderer.material.mainTexture.name;
	}

	public static int Count(string output, string line) {
		return output.Split('\n').Count(l => l.TrimEnd() == line);
	}

	public static bool Shows(string text) {
		return GUI.drawn.Any(e => e.text == text);
	}
}
