/*
 * Checks how the road builder chains tiles. CreateWorld lays a start tile, five road tiles chosen
 * by difficulty counts and an end tile, and it records their names, positions and angles. A later
 * Play rebuilds the level from those records, and ClearInstantiateLevel removes it. A random bend
 * is also sampled to show which exits it can take.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : SceneTest {
	/// <summary>
	/// Maps the last road tile's exit direction to the end tile's expected yaw; for example, an
	/// exit of (1, 0) gives 270.
	/// </summary>
	static readonly Dictionary<Vector2, float> EndAngleByExit = new Dictionary<Vector2, float> {
		{ new Vector2(1, 0), 270 }, { new Vector2(-1, 0), 90 }, { new Vector2(0, 1), 180 }, { new Vector2(0, -1), 0 } };

	[Fact]
	public void CreatMapLaysEachTileOneStepPastTheLastOnesExit () {
		RoadMapCreator creator = Level.Build().creator;
		creator.SendMessage("CreateWorld");

		List<Map> tiles = creator.loadmap;
		// One start tile, five road tiles and one end tile; the five road tiles split into 2 easy,
		// 1 medium and 2 hard.
		Assert.Equal(7, tiles.Count);
		Assert.Equal(new[] { 2, 1, 2 }, new[] { tiles.Count(t => t.easy), tiles.Count(t => t.medium), tiles.Count(t => t.hard) });
		for (int i = 1; i < tiles.Count; i++) {
			Vector2 exit = tiles[i - 1].outMapVec;
			// Tiles are 130 units apart along the previous tile's exit; for example, an exit of
			// (0, 1) from a tile at the origin puts the next tile at (0, 0, 130).
			Assert.Equal(tiles[i - 1].transform.position + new Vector3(exit.x, 0, exit.y) * 130, tiles[i].transform.position);
		}
		Assert.Equal(EndAngleByExit[tiles[5].outMapVec], creator.endMapAngle.y);
		// Only the five middle tiles' angles are stored, not those of the start or end tile.
		Assert.Equal(tiles.Skip(1).Take(5).Select(t => t.transform.eulerAngles), creator.mapsAnlge);
		Assert.Equal(65, creator.BestTime);

		// SaveEndPosition reads the position of the object named FinalPointLoad.
		new GameObject("FinalPointLoad").transform.position = new Vector3(1, 2, 3);
		creator.SaveEndPosition();
		Assert.Equal(new Vector3(1, 2, 3), creator.endPosition);

		// A tile with no difficulty uses no count, and the road still ends once the counts are used.
		creator.mapLoader.maps = creator.mapLoader.maps.Append(creator.mapLoader.startMap).ToArray();
		creator.SendMessage("CreateWorld");
		// The second-to-last entry is the final road tile, just before the end tile.
		Map lastRoadTile = creator.loadmap[creator.loadmap.Count - 2];
		Assert.True(lastRoadTile.easy || lastRoadTile.medium || lastRoadTile.hard);
	}

	[Fact]
	public void LevelIsBuiltFromTheSavedRoadAndCleared () {
		RoadMapCreator creator = Level.Build().creator;
		creator.SendMessage("CreateWorld");
		// Finds which of the five stored road tiles were saved as BusStopTile; the test needs at
		// least two of them.
		int[] stops = Enumerable.Range(0, 5).Where(i => creator.mapsName[i] == "BusStopTile").ToArray();
		// Only the first stop is marked active, so only its park area should survive the rebuild.
		creator.stopsActive[stops[0]] = true;
		SetMode(true, false);
		Scene.Play();

		// Play rebuilds the level from the stored lists; this copy keeps the tile references so
		// they can be checked after clearing.
		List<Map> tiles = creator.loadmap.ToList();
		Assert.Equal("Start(Clone)", tiles[0].name);
		Assert.Equal("End(Clone)", tiles[6].name);
		Assert.Equal(creator.endMapPosition, tiles[6].transform.position);
		for (int i = 0; i < 5; i++) {
			// Road tile i + 1 is instantiated from saved name i, so its clone's name begins with
			// that name.
			Assert.StartsWith(creator.mapsName[i], tiles[i + 1].name);
			Assert.Equal(creator.mapsPosition[i], tiles[i + 1].transform.position);
			Assert.Equal(creator.mapsAnlge[i], tiles[i + 1].transform.eulerAngles);
		}
		ParkArea kept = tiles[stops[0] + 1].GetComponentInChildren<ParkArea>();
		Assert.Equal(new[] { kept }, creator.parkMissionList);
		Assert.Null(tiles[stops[1] + 1].GetComponentInChildren<ParkArea>());
		Assert.NotNull(creator.startParkingLot);
		Assert.NotNull(creator.finalParkingLot);

		ThiefRoadContorller route = creator.thiefRoadControl;
		creator.ClearInstantiateLevel();
		Assert.Empty(creator.loadmap);
		Assert.Empty(creator.parkMissionList);
		// The route and every old tile must compare equal to null afterwards, meaning they were
		// destroyed.
		Assert.True(route == null && tiles.All(t => t == null));
	}

	[Fact]
	public void BendTurnsEitherWayAndNeverBack () {
		Map bend = new GameObject().AddComponent<Map>();
		var exits = new HashSet<Vector2>();
		for (int i = 0; i < 30; i++) {
			// The exit is reset each round so that every call starts from the same heading, (1,
			// 0).
			bend.outMapVec = new Vector2(1, 0);
			bend.ChooseRotateRandom(new Vector2(1, 0));
			exits.Add(bend.outMapVec);
		}
		// Thirty tries must yield both sideways exits and nothing else, so the bend never keeps or
		// reverses its heading.
		Assert.Equal(new[] { new Vector2(0, -1), new Vector2(0, 1) }, exits.OrderBy(v => v.y));
	}
}
