// Stand-in for CN Controls' input manager (CnControls): axes held by name. The touch controls that
// feed them are a device, so a scene sets an axis with SetAxis.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis (string axisName) { return axes.GetValueOrDefault(axisName); }
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }
	}
}
