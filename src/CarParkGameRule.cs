using System.Collections.Generic;
using UnityEngine;
using eeGames.Widget;

/// <summary>
/// The level's rules: its clock, the thieves' motos, the cameras and the mission check.
/// </summary>
public class CarParkGameRule : MonoBehaviour {
	public static CarParkGameRule single;
	public static CarParkGameRule instanse;

	public bool _time = true;
	public float levelTime;
	public List<Transform> motos = new List<Transform>();
	public List<Transform> Mission_motos = new List<Transform>();
	public int startnum;
	public bool CanArrow;
	public RoadMapCreator roadMapCreator;
	public RCCCarControllerV2 userCar;
	public List<string> cameraList = new List<string>();
	public FollowCamera followCamera;
	public UICtrl uiCtrl;
	public Transform currentmoto;
	public int ThiefNum;
	public int ThiefCatch;

	// Set before the level's Awake uses it.
	void Awake () {
		single = this;
		instanse = this;
	}

	void Start () {
		ThiefNum = motos.Count;
	}

	void Update () {
		if (_time) {
			levelTime += Time.deltaTime;
		}
	}

	public void ChangeCameraByName (string name, bool smooth) {
		followCamera.ChangeCameraByName(name);
	}

	/// <summary>
	/// With no thief left the level is won: the clock stops, the car loses control and the win panel shows.
	/// </summary>
	public void CheckMission () {
		if (ThiefNum > 0) {
			return;
		}
		_time = false;
		userCar.canControl = false;
		UITween.ShowTween("WinPanel", true);
	}
}
