/*
 * Plays out the chase level built by Level.Build. It covers motos that appear after a delay,
 * checkpoints that start robbers running, and catches that play the arrest scene and then either
 * hand control back or win the level. It also covers the mission-mode counter, the escort intro,
 * and the helpers that place the car and swap the doll. Tests advance time with Scene.Frame and
 * deliver trigger events by SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThiefTests : SceneTest {
	Level level;

	public ThiefTests () { level = Level.Build(); }

	/// <summary>
	/// Reads a robber from the route built by the level's road creator, so it relies on the level
	/// having been built in the constructor.
	/// </summary>
	normalRobberMove Robber (int index) { return level.creator.thiefRoadControl.Robbers[index]; }

	[Fact]
	public void NormalGameHidesTheMotosAndShowsTheFirstAfterFourSeconds () {
		Scene.Play();
		Assert.Equal(2, level.rule.motos.Count);
		Assert.All(level.rule.motos, moto => Assert.False(moto.gameObject.activeSelf));
		// The first moto appears and arrows become allowed only after four seconds: 3.9 s is too
		// early and 4.0 s is enough.
		Scene.Frame(3.9f);
		Assert.False(level.rule.CanArrow);
		Scene.Frame(0.1f);
		Assert.True(level.rule.motos[0].gameObject.activeSelf && level.rule.CanArrow);
		Assert.False(level.rule.motos[1].gameObject.activeSelf);
	}

	[Fact]
	public void CheckpointSetsItsRobberRunningForThePlayerAndBoostsOnce () {
		Scene.Play();
		Scene.Frame(4);
		normalRobberMove robber = Robber(0);
		carchek first = Level.Child(robber.gameObject, "Check1").AddComponent<carchek>();
		carchek second = Level.Child(robber.gameObject, "Check2").AddComponent<carchek>();
		// A collider that is not the player's car must not start the robber.
		first.SendMessage("OnTriggerEnter", new GameObject("Npc").AddComponent<Collider>());
		Scene.Frame(0.2f);
		Assert.False(robber.isReadyToWalk);

		first.SendMessage("OnTriggerEnter", level.car.gameObject.AddComponent<Collider>());
		// The car passes both checkpoints, yet the robber starts once with a speed of 15; at that
		// speed it covers 15 units along z in one second.
		second.SendMessage("OnTriggerEnter", level.car.GetComponent<Collider>());
		Scene.Frame(0.2f);
		Assert.True(robber.isReadyToWalk);
		Assert.Equal(1, robber.anim.GetInteger("walk"));
		Assert.Equal(15, robber.speed);
		Scene.Frame(1);
		Assert.Equal(15, robber.transform.position.z, 3);
	}

	[Fact]
	public void CatchPlaysTheArrestThenRunsTheOthersAndGivesControlBack () {
		Scene.Play();
		Scene.Frame(4);
		RCCCarControllerV2 control = level.rule.userCar;
		// Hitting two robbers in a row arrests only the first; the second hit is ignored while the
		// arrest is under way.
		level.car.SendMessage("OnTriggerEnter", Robber(0).cc);
		level.car.SendMessage("OnTriggerEnter", Robber(1).cc);
		Assert.False(control.canControl);
		Assert.True(Robber(0).isCrash && !Robber(0).cc.enabled);
		Assert.False(Robber(1).isCrash);

		// After two seconds and a tenth more, the arrest scene is up: the second camera shows and
		// an arrested figure is placed at the police point.
		Scene.Frame(2);
		Scene.Frame(0.1f);
		Assert.True(GameObject.Find("Camera2").activeSelf);
		SimplePeopleSetter arrested = level.car.policePoint.GetComponentInChildren<SimplePeopleSetter>();
		// The arrested figure takes the Jacket0 material on its first renderer, and it shows Man
		// and Hat but not Woman.
		Assert.Equal("Jacket0", arrested.targetMaterial.name);
		Assert.Equal(arrested.targetMaterial, arrested.renderers[0].material);
		Assert.True(GameObject.Find("Man") != null && GameObject.Find("Woman") == null && GameObject.Find("Hat") != null);
		// The level timer is paused during the arrest.
		Assert.False(level.rule._time);

		// After policePointDelay, the arrest scene is removed and the counts become 1 left and 1
		// caught. The next robber and moto start, and the player drives again with the timer
		// running.
		Scene.Frame(level.car.policePointDelay);
		Assert.True(level.car.policePoint == null);
		Assert.Equal(new[] { 1, 1 }, new[] { level.rule.ThiefNum, level.rule.ThiefCatch });
		Assert.True(Robber(1).isReadyToWalk && level.rule.motos[1].gameObject.activeSelf);
		Assert.True(control.canControl && level.rule._time);
		// The park point stays hidden while a thief is still free.
		Assert.False(level.parkPoint.activeSelf);

		level.Catch(Robber(1));
		Assert.Equal(new[] { 0, 2 }, new[] { level.rule.ThiefNum, level.rule.ThiefCatch });
		// Catching the last thief shows the park point.
		Assert.True(level.parkPoint.activeSelf);
	}

	[Fact]
	public void LastCatchWithNoParkPointWinsTheLevel () {
		GameObject winPanel = new GameObject("WinPanel");
		winPanel.SetActive(false);
		Object.Destroy(level.parkPoint);
		Scene.Play();
		Scene.Frame(4);
		// With one thief left and no park point, this catch shows the win panel and stops both the
		// car and the timer.
		level.rule.ThiefNum = 1;
		level.Catch(Robber(0));
		Assert.True(winPanel.activeSelf);
		Assert.False(level.rule.userCar.canControl || level.rule._time);
	}

	[Fact]
	public void MissionCatchShowsTheProgress () {
		SetMode(false, true);
		Scene.Play();
		// Mission mode fills Mission_motos instead of motos.
		Assert.Equal(2, level.rule.Mission_motos.Count);
		Assert.Empty(level.rule.motos);
		level.rule.currentmoto = level.rule.Mission_motos[0];
		level.Catch(Robber(0));
		Assert.Null(level.rule.currentmoto);
		// The mission counter shows 1/1 while ThiefCatch stays 0, so mission catches are not added
		// to the normal count.
		Assert.Equal("1/1", level.rule.uiCtrl.missText.missinfo.text);
		Assert.Equal(0, level.rule.ThiefCatch);
	}

	[Fact]
	public void EscortIntroHandsTheCarBackAfterItsDelay () {
		// The escort intro runs with the car locked; the police clone leaves after
		// policePointDelay and control returns.
		level.creator.PoliceSaterAnim = true;
		level.rule.userCar.canControl = false;
		Scene.Play();
		Scene.Frame(0.1f);
		Assert.NotNull(GameObject.Find("Police(Clone)"));
		Scene.Frame(level.car.policePointDelay);
		Assert.Null(GameObject.Find("Police(Clone)"));
		Assert.True(GameObject.Find("Camera1") != null && GameObject.Find("Camera2") == null);
		Assert.True(level.parkPoint.activeSelf && level.rule.userCar.canControl);
	}

	[Fact]
	public void FixPositionPutsTheCarOnTheRobbersSegment () {
		normalRobberMove robber = new GameObject().AddComponent<normalRobberMove>();
		// The robber's segment runs from the origin to (10, 0, 0).
		robber.RoadPoints = new[] { new GameObject().transform, new GameObject().transform };
		robber.RoadPoints[1].position = new Vector3(10, 0, 0);
		playCrashAnim car = new GameObject().AddComponent<playCrashAnim>();
		car.transform.position = new Vector3(4, 2, 3);
		car.CrashThief = robber;
		// FixPosition moves the car from (4, 2, 3) to (-1, 2, 0), putting it on the segment's line
		// at z 0 while keeping its height.
		car.FixPosition();
		Assert.Equal(-1, car.transform.position.x, 4);
		Assert.Equal(2, car.transform.position.y);
		Assert.Equal(0, car.transform.position.z, 4);
	}

	[Fact]
	public void DollShowsAndThiefRenderersHideForThePlayer () {
		dollheck check = new GameObject().AddComponent<dollheck>();
		check.doll = new GameObject("Doll");
		check.thief1 = new GameObject().AddComponent<SkinnedMeshRenderer>();
		check.thief2 = new GameObject().AddComponent<SkinnedMeshRenderer>();
		Scene.Play();
		Scene.Frame(0.1f);
		// The doll starts hidden.
		Assert.False(check.doll.activeSelf);
		check.SendMessage("OnTriggerEnter", level.car.gameObject.AddComponent<Collider>());
		Assert.True(check.doll.activeSelf);
		// When the car enters, the doll shows and both thief renderers are turned off.
		Assert.False(check.thief1.enabled || check.thief2.enabled);
	}
}
