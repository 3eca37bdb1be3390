// Stand-in for Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput): axes
// held by name; the on-screen pedals that set them are a device, so a scene sets an axis with SetAxis.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis (string name) { return axes.GetValueOrDefault(name); }
		public static void SetAxis (string name, float value) { axes[name] = value; }
		public static void SetAxisZero (string name) { axes[name] = 0; }
	}
}
