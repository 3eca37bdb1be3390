using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: every test starts from an empty scene in edit mode, with no saved prefs.
public abstract class SceneTest {
	protected SceneTest () {
		Scene.Clear();
		PlayerPrefs.DeleteAll();
	}

	protected static void SetMode (bool free, bool mission) {
		ModeInfo mode = ModeInfo.GetSington();
		mode.GameStartSet();
		mode.IsInFreeMode = free;
		mode.IsInMissionMode = mission;
	}
}
