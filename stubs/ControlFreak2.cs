// A small replacement for the Control Freak 2 touch controls' input (namespace ControlFreak2):
// a key that the host presses is down during the one frame that follows.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

		/// <summary>The host presses a touch control's key for the next frame.</summary>
		public static void Press(KeyCode key) => pressed[key] = Time.frameCount + 1;
		public static bool GetKeyDown(KeyCode key) => pressed.TryGetValue(key, out int frame) && frame == Time.frameCount;
		internal static void Reset() => pressed.Clear();
	}
}
