/*
 * Keeps game mode flags and the last car pose in PlayerPrefs behind a lazily created singleton.
 * Key names are instance fields, and flags are stored as 0/1 ints through the static conversion
 * helpers. Start calls GameStartSet, which seeds the free and mission flags only on the first
 * launch, and NowStarNumber totals stars across non-Hard level data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeInfo : MonoBehaviour {
	static ModeInfo singleton;

	public string IsFreeModePrefs = "IsFreeMode";
	public string FreeModeIsUnLockPrefs = "FreeModeIsUnLock";
	public string HaveEnteredFreeModePrefs = "HaveEnteredFreeMode";
	
	public string IsMissionModePrefs = "IsMissionMode";
	public string MissionModeIsUnLockPrefs = "MissionModeIsUnLock";
	public string HaveEnteredMissionPrefs = "HaveEnteredMission";
	
	public string CareerModeUnlockPrefs = "CareerModeUnlock";

	public string carPosition_X = "carPosition_X";
	public string carPosition_Y = "carPosition_Y";
	public string carPosition_Z = "carPosition_Z";
	public string carAngle_X = "carAngle_X";
	public string carAngle_Y = "carAngle_Y";
	public string carAngle_Z = "carAngle_Z";
	
	public int unlockStarsNumber = 36;

	/// <summary>
	/// On first call creates a named GameObject kept across scene loads and adds this component;
	/// later calls return the same instance.
	/// </summary>
	public static ModeInfo GetSington () {
		if (singleton == null) {
			GameObject go = new GameObject();
			go.name = "ModeInfoSington";
			DontDestroyOnLoad (go);
			singleton = go.AddComponent<ModeInfo> ();
		}
		return singleton;
	}

	/// <summary>
	/// Writes each component under its own key; oldCarPosition and oldCarAngle read them back.
	/// </summary>
	public void StoreCarPosition (Vector3 position, Vector3 angle) {
		PlayerPrefs.SetFloat(this.carPosition_X, position.x);
		PlayerPrefs.SetFloat(this.carPosition_Y, position.y);
		PlayerPrefs.SetFloat(this.carPosition_Z, position.z);
		PlayerPrefs.SetFloat(this.carAngle_X, angle.x);
		PlayerPrefs.SetFloat(this.carAngle_Y, angle.y);
		PlayerPrefs.SetFloat(this.carAngle_Z, angle.z);
	}
	
	public Vector3 oldCarPosition () {
		// Missing keys read as 0, so before any StoreCarPosition this returns the zero vector.
		Vector3 position = new Vector3(PlayerPrefs.GetFloat(this.carPosition_X), PlayerPrefs.GetFloat(this.carPosition_Y), PlayerPrefs.GetFloat(this.carPosition_Z));
		return position;
	}
	
	public Vector3 oldCarAngle () {
		Vector3 angle = new Vector3(PlayerPrefs.GetFloat(this.carAngle_X), PlayerPrefs.GetFloat(this.carAngle_Y), PlayerPrefs.GetFloat(this.carAngle_Z));
		return angle;
	}
	
	void Start () {
		GameStartSet ();
	}

	public void GameStartSet () {//游戏刚进入的初始化，游戏启动的类型都是readonly性质的
		// The FristTime_Set key marks that seeding is done; CareerModeUnlock is not seeded here
		// and its getter reads false until set.
		if (PlayerPrefs.GetInt ("FristTime_Set", 0) == 0) {//只有第一次进游戏才会设置
			PlayerPrefs.SetInt (this.IsFreeModePrefs, 0);
			PlayerPrefs.SetInt (this.FreeModeIsUnLockPrefs, 0);
			PlayerPrefs.SetInt (this.HaveEnteredFreeModePrefs, 0);
			
			PlayerPrefs.SetInt (this.IsMissionModePrefs, 0);
			PlayerPrefs.SetInt (this.MissionModeIsUnLockPrefs, 0);
			PlayerPrefs.SetInt (this.HaveEnteredMissionPrefs, 0);
			PlayerPrefs.SetInt ("FristTime_Set", 1);
		}
	}
	
	public bool IsInFreeMode {
		get { return PlayerPrefsIntToBool (IsFreeModePrefs); }
		set { BoolToPlayerPrefsInt (IsFreeModePrefs, value); }
	}
	
	public bool UnlockFreeMode {
		get { return PlayerPrefsIntToBool (FreeModeIsUnLockPrefs); }
		set { BoolToPlayerPrefsInt (FreeModeIsUnLockPrefs, value); }
	}
	
	public bool IsInMissionMode {
		get { return PlayerPrefsIntToBool (IsMissionModePrefs); }
		set { BoolToPlayerPrefsInt (IsMissionModePrefs, value); }
	}
	
	public bool UnlockMission {
		get { return PlayerPrefsIntToBool (MissionModeIsUnLockPrefs); }
		set { BoolToPlayerPrefsInt (MissionModeIsUnLockPrefs, value); }
	}

	public int NowStarNumber () {
		int starNumber = 0;
		// Walks every level key and adds each included level's nowStars.
		var keysList = GDEDataExtensions.GetKeysList<GameDataEditor.GDELevelDataData>();
		for (int i = 0; i < keysList.Count; i ++) {
			// Any key containing the case-sensitive substring Hard is left out of the total.
			bool isHardLevel = keysList[i].Contains("Hard");
			if (!isHardLevel) {
				GameDataEditor.GDELevelDataData data;
				GDEDataExtensions.TryGetCustom(keysList[i], out data);
				starNumber += data.nowStars;
			}
		}
		return starNumber;
	}
	
	public bool IsCareerModeUnlock {
		get { return PlayerPrefsIntToBool (CareerModeUnlockPrefs); }
		set { BoolToPlayerPrefsInt (CareerModeUnlockPrefs, value); }
	}
	
	/// <summary>
	/// A missing key reads as false.
	/// </summary>
	public static bool PlayerPrefsIntToBool (string key) {
		return PlayerPrefsIntToBool(key, false);
	}
	
	public static bool PlayerPrefsIntToBool (string key, bool defaultValue) {
		// Only a stored 1 reads as true; a missing key uses the default, and any other value, such
		// as 2, reads false.
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}
	
	public static void BoolToPlayerPrefsInt (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
}
