/*
 * Stand-in for the gamepad library (namespace XInputDotNetPure). No device is read: the host sets
 * one virtual pad, Pad, which only PlayerIndex.One can be connected to, and the motors that
 * SetVibration asks for are kept and printed while that pad is connected.
 */
using UnityEngine;

namespace XInputDotNetPure {
	public enum PlayerIndex { One, Two, Three, Four }

	public enum ButtonState { Released, Pressed }

	public struct GamePadButtons {
		public ButtonState A, B, X, Y, Start, Back;
	}

	public struct GamePadTriggers {
		public float Left, Right;
	}

	public struct GamePadStick {
		public float Y;
	}

	public struct GamePadThumbSticks {
		public GamePadStick Left;
	}

	public struct GamePadState {
		public bool IsConnected;
		public GamePadButtons Buttons;
		public GamePadTriggers Triggers;
		public GamePadThumbSticks ThumbSticks;
	}

	public static class GamePad {
		public static GamePadState Pad;
		public static float LeftMotor, RightMotor;

		public static GamePadState GetState(PlayerIndex playerIndex) {
			return playerIndex == PlayerIndex.One ? Pad : new GamePadState();
		}

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) {
			if (!GetState(playerIndex).IsConnected) return;
			if (leftMotor == LeftMotor && rightMotor == RightMotor) return;
			LeftMotor = leftMotor;
			RightMotor = rightMotor;
			Engine.Print("vibration " + playerIndex + " " + leftMotor + " " + rightMotor);
		}
	}
}
