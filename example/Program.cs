// Does the engine's part for one level scene: builds its objects as the scene file holds them, lays
// the road as the editor's CreatMap menu does, enters play and drives the car into each thief.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Level {
	public CarParkGameRule rule;
	public RoadMapCreator creator;
	public GameObject parkPoint;
	public playCrashAnim car;

	static void Main () {
		Level level = Build();
		level.creator.SendMessage("CreateWorld");
		Console.WriteLine("Road laid: " + string.Join(", ", level.creator.mapsName) + "; best time " + level.creator.BestTime);
		Scene.Play();
		Scene.Frame(4);
		foreach (normalRobberMove robber in level.creator.thiefRoadControl.Robbers) {
			Console.WriteLine(robber.transform.parent.parent.name + " shown: " + robber.gameObject.activeInHierarchy);
			level.Catch(robber);
			Console.WriteLine("Caught " + robber.name + ": ThiefNum " + level.rule.ThiefNum + ", ThiefCatch " + level.rule.ThiefCatch);
		}
		Console.WriteLine("ParkPoint open: " + level.parkPoint.activeSelf);
	}

	/// <summary>
	/// The level scene, in edit mode: prefabs under an inactive holder, then the rules, the road
	/// builder, the player's car and the camera.
	/// </summary>
	public static Level Build () {
		Level level = new Level();
		GameObject assets = new GameObject("Assets");
		assets.SetActive(false);
		RoadMapLoader loader = new GameObject("Loader").AddComponent<RoadMapLoader>();
		loader.maps = new[] { Tile(assets, "Straight", new Vector2(0, 1), 0), Tile(assets, "Bend", new Vector2(1, 0), 1), Tile(assets, "BusStopTile", new Vector2(0, 1), 2) };
		Child(loader.maps[2], "BusStop").AddComponent<ParkArea>();
		loader.startMap = Tile(assets, "Start", new Vector2(0, 1), -1);
		loader.endMap = Tile(assets, "End", new Vector2(0, 1), -1);
		Child(loader.startMap, "Lot").AddComponent<ParkingLotControl>();
		Child(loader.endMap, "Lot").AddComponent<ParkingLotControl>();

		// The arrest scene, with the thief's figure to dress.
		GameObject police = Child(assets, "Police");
		SimplePeopleSetter figure = Child(police, "Thief").AddComponent<SimplePeopleSetter>();
		figure.renderers = new[] { figure.gameObject.AddComponent<SkinnedMeshRenderer>() };
		figure.baseTypeRoot = Child(figure.gameObject, "Bases").transform;
		figure.subTypeRoot = Child(figure.gameObject, "Subs").transform;
		foreach (string model in new[] { "Man", "Woman" }) Child(figure.baseTypeRoot.gameObject, model);
		foreach (string model in new[] { "Cap", "Hat" }) Child(figure.subTypeRoot.gameObject, model);

		// The thief route: three points along +z and two robbers, each on its moto.
		ThiefRoadContorller route = Child(assets, "ThiefRoad").AddComponent<ThiefRoadContorller>();
		route.transform.position = new Vector3(0, 0, 130);
		Transform[] points = new Transform[3];
		for (int i = 0; i < points.Length; i++) {
			points[i] = Child(route.gameObject, "Point" + i).transform;
			points[i].localPosition = new Vector3(0, 0, 100 * i);
		}
		for (int i = 0; i < 2; i++) {
			normalRobberMove robber = Child(Child(Child(route.gameObject, "Moto" + i), "Seat"), "Robber" + i).AddComponent<normalRobberMove>();
			robber.gameObject.tag = "Thief";
			robber.anim = robber.gameObject.AddComponent<Animator>();
			robber.cc = robber.gameObject.AddComponent<CharacterController>();
			robber.RoadPoints = points;
			robber.simplePeopleSetter = robber.gameObject.AddComponent<SimplePeopleSetter>();
			robber.simplePeopleSetter.targetMaterial = new Material { name = "Jacket" + i };
			robber.simplePeopleSetter.baseTypeName = i == 0 ? "Man" : "Woman";
			robber.simplePeopleSetter.subTypeName = i == 0 ? "Hat" : "Cap";
			route.Robbers.Add(robber);
		}

		level.rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
		level.rule.cameraList.Add("Camera1");
		level.rule.followCamera = Child(level.rule.gameObject, "FollowCamera").AddComponent<FollowCamera>();
		foreach (string view in new[] { "Camera1", "Camera2", "Camera6" }) Child(level.rule.followCamera.gameObject, view);
		level.rule.uiCtrl = Child(level.rule.gameObject, "UI").AddComponent<UICtrl>();
		level.rule.uiCtrl.missText = level.rule.uiCtrl.gameObject.AddComponent<missText>();
		level.rule.uiCtrl.missText.missinfo = level.rule.uiCtrl.gameObject.AddComponent<Text>();

		level.creator = new GameObject("RoadMapCreator").AddComponent<RoadMapCreator>();
		level.creator.mapLoader = loader;
		level.creator.easyCount = 2;
		level.creator.mediumCount = 1;
		level.creator.hardCount = 2;
		level.creator.ThiefRoad = route.gameObject;
		level.parkPoint = Child(level.creator.gameObject, "ParkPoint");
		level.parkPoint.SetActive(false);
		level.rule.roadMapCreator = level.creator;

		level.car = new GameObject("car1").AddComponent<playCrashAnim>();
		level.car.gameObject.tag = "Player";
		level.car.gameObject.AddComponent<Rigidbody>();
		level.car.gameObject.AddComponent<OilUseCheck>();
		level.rule.userCar = level.car.gameObject.AddComponent<RCCCarControllerV2>();
		level.car.AnimPrefab = police;
		level.car.policePosition = Child(level.car.gameObject, "PolicePosition").transform;
		new GameObject("Camera").AddComponent<CameraTouchCtrl>();
		return level;
	}

	/// <summary>
	/// Drives the car into the robber, as the physics would report it, and runs the frames of the
	/// arrest scene until its cleanup.
	/// </summary>
	public void Catch (normalRobberMove robber) {
		car.transform.position = robber.transform.position;
		car.SendMessage("OnTriggerEnter", robber.cc);
		Scene.Frame(2);
		Scene.Frame(0.1f);
		Scene.Frame(car.policePointDelay);
	}

	// A road tile whose flag index picks easy, medium or hard; -1 for none.
	static GameObject Tile (GameObject assets, string name, Vector2 outMapVec, int difficulty) {
		Map map = Child(assets, name).AddComponent<Map>();
		map.outMapVec = outMapVec;
		map.easy = difficulty == 0;
		map.medium = difficulty == 1;
		map.hard = difficulty == 2;
		return map.gameObject;
	}

	public static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
}
