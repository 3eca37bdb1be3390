// Stand-in for eeGames' UITween (eeGames.Widget): shows or hides the UI panel of a name, that is,
// activates or deactivates the GameObject so named, found even while it is inactive.
using System.Linq;
using UnityEngine;

namespace eeGames.Widget {
	public static class UITween {
		public static void ShowTween (string name, bool useTween) { SetPanel(name, true); }
		public static void HideTween (string name, bool useTween) { SetPanel(name, false); }

		static void SetPanel (string name, bool active) {
			Scene.objects.FirstOrDefault(g => g.name == name)?.SetActive(active);
		}
	}
}
