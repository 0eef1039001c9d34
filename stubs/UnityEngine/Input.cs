// Stand-in for the Unity engine's Input, fed by the host: the touches of this frame and the keys
// that went down or up in it. There is no mouse (Application.isEditor is false).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(ParseKey(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(ParseKey(name)); }

		/// <summary>A KeyCode name, or a letter as Unity names keys ("k").</summary>
		public static KeyCode ParseKey(string name)
		{
			if (Enum.TryParse(name, true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		/// <summary>Host side: the one touch of the next frame (finger 0 unless given).</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase, int fingerId = 0)
		{
			current = new[] { new Touch { fingerId = fingerId, position = position, phase = phase } };
		}

		/// <summary>Host side: the key goes down and up in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void EndFrame()
		{
			pressed.Clear();
			if (current.Length > 0 && current[0].phase == TouchPhase.Ended) current = new Touch[0];
			else if (current.Length > 0 && current[0].phase == TouchPhase.Began) current[0].phase = TouchPhase.Stationary;
		}

		internal static void Reset()
		{
			current = new Touch[0];
			pressed.Clear();
		}
	}
}
