// Stand-in for the Sample Assets package's CrossPlatformInputManager: virtual buttons and axes by
// name, pressed from on-screen controls. A plain replacement, not the package.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, int> s_downFrame = new Dictionary<string, int>();
		static readonly Dictionary<string, int> s_upFrame = new Dictionary<string, int>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

		internal static void Reset()
		{
			s_downFrame.Clear();
			s_upFrame.Clear();
			s_axes.Clear();
		}

		public static void SetButtonDown(string name) { s_downFrame[name] = Time.frameCount + 1; }
		public static void SetButtonUp(string name) { s_upFrame[name] = Time.frameCount + 1; }

		/// <summary>True during the one frame after the press.</summary>
		public static bool GetButtonDown(string name) { return s_downFrame.TryGetValue(name, out int f) && f == Time.frameCount; }
		public static bool GetButtonUp(string name) { return s_upFrame.TryGetValue(name, out int f) && f == Time.frameCount; }

		public static void SetAxisPositive(string name) { s_axes[name] = 1f; }
		public static void SetAxisZero(string name) { s_axes[name] = 0f; }
		public static void SetAxisNegative(string name) { s_axes[name] = -1f; }
		public static float GetAxis(string name) { return s_axes.TryGetValue(name, out float v) ? v : 0f; }
	}
}
