// Stand-in for the Unity engine: mouse, touch and key input, the on-screen keyboard and the
// network reachability of the device. The host sets their state through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public enum KeyCode
	{
		Escape,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static Vector3 mouseDelta;
		internal static bool held;
		internal static bool wasHeld;
		internal static Touch[] touches = new Touch[0];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		// The engine's mouse axes: the move of this frame in pixels, times a sensitivity of 0.1.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") {
				return mouseDelta.x * 0.1f;
			}
			return axisName == "Mouse Y" ? mouseDelta.y * 0.1f : 0;
		}

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public enum iPhoneKeyboardType
	{
		Default,
	}

	public class iPhoneKeyboard
	{
		internal static iPhoneKeyboard open;

		public string text;
		public bool active;

		public static bool hideInput;

		public static bool visible { get { return open != null && open.active; } }

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			open = new iPhoneKeyboard { text = text, active = true };
			return open;
		}
	}

	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaWiFiNetwork,
	}

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}
}
