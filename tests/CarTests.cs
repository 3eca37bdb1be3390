/*
 * Exercises the car's fuel pedal, the touch camera, the station door trigger and the stored mode
 * and car pose, each test starting from the empty scene the base class sets up. Tests move time
 * forward with Scene.Frame and feed input through the CrossPlatformInput and CnControls axis
 * managers, then read the results back from the components and singletons.
 */
using CnControls;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class CarTests : SceneTest {
	[Fact]
	public void HeldPedalDrainsFuelAndAnEmptyTankHoldsTheThrottle () {
		// Free mode on and mission mode off is the setup under which the pedal drains fuel; the
		// last block turns free mode off to show the throttle is then left alone.
		SetMode(true, false);
		OilUseCheck pedal = new GameObject("Pedal").AddComponent<OilUseCheck>();
		Scene.Play();
		pedal.OnPointerDown(null);
		Scene.Frame(10);
		// Ten frames with the pedal held bring the fuel reading from full down to 90, checked to
		// three decimal places.
		Assert.Equal(90, OilAdder.GetSington().OilPesent(), 3);
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		Scene.Frame(1);
		Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));

		// A thousand further frames drain the tank completely, and the reading rests at exactly 0.
		Scene.Frame(1000);
		Assert.Equal(0, OilAdder.GetSington().OilPesent());
		pedal.OnPointerUp(null);
		// Releasing the pedal stops the drain at once, before any frame has run.
		Assert.False(OilAdder.GetSington().decreaseOil);
		Scene.Frame(1);
		// With the tank empty, the next frame forces the Vertical axis back to 0 even though it
		// was set to 1.
		Assert.Equal(0, CrossPlatformInputManager.GetAxis("Vertical"));

		ModeInfo.GetSington().IsInFreeMode = false;
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		Scene.Frame(1);
		Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));
	}

	[Fact]
	public void CameraTurnsWithTheTouchAxesAndHoldsItsPitch () {
		// The expected yaw below depends on this width: with a width of 640 and a TX of 100, the
		// camera turns to 97 degrees while the pitch stays at 30.
		Screen.width = 640;
		CameraTouchCtrl cam = new GameObject().AddComponent<CameraTouchCtrl>();
		cam.angle = new Vector3(30, 0, 0);
		Scene.Play();
		CnInputManager.SetAxis("TX", 100);
		CnInputManager.SetAxis("TY", 0);
		Scene.Frame(1);
		Assert.Equal(new Vector3(30, 97, 0), cam.transform.eulerAngles);

		CnInputManager.SetAxis("TX", 0);
		// A large TY in either direction pins the pitch at an end of its range: 1000 gives 5 and
		// -1000 gives 70.
		CnInputManager.SetAxis("TY", 1000);
		Scene.Frame(1);
		Assert.Equal(5, cam.angle.x);
		CnInputManager.SetAxis("TY", -1000);
		Scene.Frame(1);
		Assert.Equal(70, cam.angle.x);
	}

	[Fact]
	public void ResetCameraGoesBackToTheStartAngleWithoutWholeTurns () {
		CameraTouchCtrl cam = new GameObject().AddComponent<CameraTouchCtrl>();
		cam.angle = new Vector3(30, 0, 0);
		Scene.Play();
		Scene.Frame(0.1f);
		// A yaw of 730 holds two whole turns, so the reset keeps only the remainder, 730 - 720 =
		// 10, while angle returns to the start value set before Play.
		cam.nowAngle = new Vector3(40, 730, 0);
		cam.angle = cam.nowAngle;
		NotificationCenter.DefaultCenter.PostNotification(cam, "ResetCamera");
		Assert.Equal(10, cam.nowAngle.y);
		Assert.Equal(new Vector3(30, 0, 0), cam.angle);
	}

	[Fact]
	public void StationDoorShowsForTheTargetLayerAndHidesOnExit () {
		// The door looks up its target layer by name, so Car is registered here as layer 8, the
		// layer given to the car object.
		LayerMask.layers["Car"] = 8;
		GameObject panel = new GameObject("StationDoor");
		panel.SetActive(false);
		DoorTriggerPro door = new GameObject().AddComponent<DoorTriggerPro>();
		door.targetLayerName = "Car";
		door.outDoor = new GameObject("OutDoor");
		GameObject car = new GameObject("Car");
		car.layer = 8;
		Collider body = Level.Child(car, "Body").AddComponent<Collider>();
		Scene.Play();

		// A collider that is not part of the car must leave the panel hidden; only the car's body
		// opens it.
		door.SendMessage("OnTriggerEnter", new GameObject("Npc").AddComponent<Collider>());
		Assert.False(panel.activeSelf);
		door.SendMessage("OnTriggerEnter", body);
		Assert.True(panel.activeSelf && door.isOpen);
		door.SendMessage("OnTriggerExit", body);
		// Exit hides the panel and the out-door object and clears isOpen.
		Assert.False(panel.activeSelf || door.outDoor.activeSelf || door.isOpen);
	}

	[Fact]
	public void FirstStartSetsTheModeFlagsOnce () {
		ModeInfo mode = ModeInfo.GetSington();
		mode.IsInMissionMode = true;
		Scene.Play();
		Scene.Frame(0.1f);
		// Starting play runs the mode setup, which clears mission mode; calling GameStartSet again
		// afterwards leaves UnlockMission untouched, so the setup applies only on the first start.
		Assert.False(mode.IsInMissionMode);
		mode.UnlockMission = true;
		mode.GameStartSet();
		Assert.True(mode.UnlockMission);
	}

	[Fact]
	public void StoredCarPoseIsGivenBack () {
		ModeInfo mode = ModeInfo.GetSington();
		mode.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
		Assert.Equal(new Vector3(1, 2, 3), mode.oldCarPosition());
		Assert.Equal(new Vector3(0, 90, 0), mode.oldCarAngle());
	}
}
