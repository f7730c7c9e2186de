/*
 * Checks one maze level end to end: building, saving and drawing the maze, its solver, the cells
 * revealed around the player, the way-out and map buttons, touch walking and turning, egg pickup
 * with the saves made at the exit, ambient sounds and the upgrade prompt. Each test starts with
 * Play.Level, optionally at a sub-level, drives it with Play.Do scripts of waits, clicks, touches
 * and trigger entries, and reads private fields through Play.Field. Reached asserts that the
 * maze's wall bits agree as it walks, and it returns the cells it got to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Each entry gives the row step, the column step, this cell's wall bit on that side and the
	/// neighbour's bit on the facing side. The bits are 1 for up, 2 for right, 4 for down and 8 for
	/// left, and a set bit is a wall: 15 is closed all round, and 9 (1+8) is open only to the right
	/// and down.
	/// </summary>
	static readonly (int dr, int dc, int side, int opposite)[] Sides = { (-1, 0, 1, 4), (0, 1, 2, 8), (1, 0, 4, 1), (0, -1, 8, 2) };

	/// <summary>The cells of the set reached from (r, c) through open sides, which must agree on
	/// both neighbours and never open the outer walls.</summary>
	static HashSet<(int, int)> Reached(int[,] m, int r, int c, HashSet<(int, int)> within = null)
	{
		var lSeen = new HashSet<(int, int)> { (r, c) };
		var lTodo = new Queue<(int, int)>(lSeen);
		while (lTodo.Count > 0)
		{
			var (cr, cc) = lTodo.Dequeue();
			// Only sides whose bit is clear are open, so the walk crosses no wall.
			foreach (var s in Sides.Where(s => (m[cr, cc] & s.side) == 0))
			{
				var n = (cr + s.dr, cc + s.dc);
				Assert.InRange(n.Item1, 0, m.GetLength(0) - 1);
				Assert.InRange(n.Item2, 0, m.GetLength(1) - 1);
				Assert.Equal(0, m[n.Item1, n.Item2] & s.opposite);
				// With a within set, the walk stays inside it, and lSeen.Add keeps each cell from
				// being queued twice.
				if ((within == null || within.Contains(n)) && lSeen.Add(n)) lTodo.Enqueue(n);
			}
		}
		return lSeen;
	}

	static void MoveTo(InGameGenLab lab, int row, int col)
	{
		// Column gives world x and row gives world z (the "y" axis of the maze), at height 1. The
		// short wait lets the game run frames and react to the new position.
		Play.Find("First Person").transform.position = new Vector3(lab.GetWorldCoord(col, "x"), 1, lab.GetWorldCoord(row, "y"));
		Play.Do("wait 0.1");
	}

	static int Sounds() => Regex.Matches(Play.Out.ToString(), "sound (owl|wind|drip)").Count;

	[Fact]
	public void MazeIsMadeSavedDrawnAndPeopled()
	{
		var lab = Play.Level();
		// Sub-level 0 maps to Params6, so the maze in memory must match the saved file.
		Assert.Equal(GlobalVars.Maze, EasySave.loadIntArray2("Params6"));
		Assert.Equal(5, GlobalVars.Maze.GetLength(0));
		Assert.DoesNotContain(null, Play.Field<GameObject[,]>(lab, "mAllCubes").Cast<GameObject>());
		// Count(o => o) goes through Object's bool operator, so destroyed objects are not counted.
		Assert.Equal(24, Play.Field<GameObject[]>(lab, "mStaticObj").Count(o => o));
		var lCells = new[] { "First Person", "Exit", "Egg1", "Egg2", "Egg3" }.Select(n => Play.Find(n).transform.position)
			.Select(p => (lab.GetMazeCoord(p.x, p.z, "y"), lab.GetMazeCoord(p.x, p.z, "x"))).ToArray();
		Assert.Equal((0, 0), lCells[0]);
		Assert.Equal((4, 4), lCells[1]);
		// The player, the exit and the three eggs each stand in a different cell.
		Assert.Equal(5, lCells.Distinct().Count());
		Assert.True(Play.Field<GameObject[,]>(lab, "mAllCubes")[0, 0].active);
	}

	[Fact]
	public void EveryOfferedSizeGivesAConnectedMazeWithItsExitCornerOpen()
	{
		var lab = Play.Level();
		GlobalVars.Params3[1] = "0";
		foreach (var size in new[] { 5, 7, 10, 14, 20, 30 })
		{
			GlobalVars.MaxSize = size;
			lab.compute();
			var m = GlobalVars.Maze;
			// Every one of the size×size cells is reached from (0,0), so compute leaves no
			// closed-off part.
			Assert.Equal(size * size, Reached(m, 0, 0).Count);
			lab.init_cells();
			lab.finish_maze();
			m = GlobalVars.Maze;
			int r = size - 2;
			// The values describe a 2×2 room whose inner sides are all open: 9 (up+left), 3
			// (up+right), 12 (down+left) and 6 (down+right) close only its outer edges.
			Assert.Equal((9, 3, 12, 6), (m[r, r], m[r, r + 1], m[r + 1, r], m[r + 1, r + 1]));
		}
	}

	[Fact]
	public void TrialLoadsTheSavedMazeOfItsSubLevel()
	{
		var lab = Play.Level();
		var lSaved = (int[,])GlobalVars.Maze.Clone();
		lab.compute();
		Assert.Equal(lSaved, GlobalVars.Maze);
		GlobalVars.Params3[1] = "0";
		// With the trial flag cleared, compute builds a new maze rather than loading the saved
		// one.
		lab.compute();
		Assert.NotEqual(lSaved, GlobalVars.Maze);
	}

	[Fact]
	public void WorldAndMazeCoordinatesInvertEachOther()
	{
		var lab = Play.Level();
		foreach (var size in new[] { 5, 30 })
		{
			GlobalVars.MaxSize = size;
			for (int r = 0; r < size; r++)
				for (int c = 0; c < size; c++)
					foreach (var d in new[] { -4.9f, 0, 4.9f })
					{
						// Points up to 4.9 either side of a cell's centre, in both x and z, must
						// map back to that same cell.
						float x = lab.GetWorldCoord(c, "x") + d, z = lab.GetWorldCoord(r, "y") - d;
						Assert.Equal((r, c), (lab.GetMazeCoord(x, z, "y"), lab.GetMazeCoord(x, z, "x")));
					}
		}
	}

	[Fact]
	public void SolveRunsFromThePlayerToTheExitThroughOpenSides()
	{
		// Sub-level 1 gives a 7×7 maze, so the exit is the cell (6,6).
		var lab = Play.Level(1);
		MoveTo(lab, 3, 2);
		lab.Solve();
		var p = Play.Field<int[,]>(lab, "SolPath");
		Assert.Equal((3, 2), (p[0, 0], p[0, 1]));
		int i = 0;
		for (; (p[i, 0], p[i, 1]) != (6, 6); i++)
		{
			// Single fails unless each step moves to exactly one of the four neighbours.
			var s = Sides.Single(s => (p[i, 0] + s.dr, p[i, 1] + s.dc) == (p[i + 1, 0], p[i + 1, 1]));
			Assert.Equal(0, GlobalVars.Maze[p[i, 0], p[i, 1]] & s.side);
		}
		// The path holds i+1 cells, from index 0 to the exit at i. Markers appear on all but the
		// two ends, so i-1 of them; for example, 10 steps mean 9 markers.
		Assert.Equal(i - 1, Play.Field<GameObject[]>(lab, "mAllMapSol").Count(o => o));
	}

	[Fact]
	public void RefreshShowsCellsReachedThroughOpenSidesAndHidesTheOnesLeftBehind()
	{
		var lab = Play.Level(1);
		var lCubes = Play.Field<GameObject[,]>(lab, "mAllCubes");
		// The cells whose cube is active, which are the ones revealed.
		HashSet<(int, int)> Shown() => new HashSet<(int, int)>(from r in Enumerable.Range(0, 7) from c in Enumerable.Range(0, 7) where lCubes[r, c].active select (r, c));
		MoveTo(lab, 6, 6);
		var lShown = Shown();
		// Walking from (6,6) only through shown cells reaches all of them, so every revealed cell
		// is joined to the player by open sides.
		Assert.Equal(lShown, Reached(GlobalVars.Maze, 6, 6, lShown));
		Assert.True(lShown.Count < 49);
		MoveTo(lab, 0, 0);
		MoveTo(lab, 6, 6);
		// Going away and coming back reveals the same set again.
		Assert.Equal(lShown, Shown());
		// A staircase from (6,0) up to (2,4): a turn goes on straight, so the walk stops short of
		// the stair's far end.
		var m = GlobalVars.Maze;
		for (int r = 0; r < 7; r++)
			for (int c = 0; c < 7; c++) m[r, c] = 15;
		m[6, 0] = 13;
		// Each step writes 6 (open up and left) on the lower cell and 9 (open right and down) on
		// the cell above. With i = 0 this gives (6,1)=6 and (5,1)=9, so the open route zig-zags
		// (6,0)→(6,1)→(5,1)→(5,2)→(4,2)→…→(2,4), and 11 leaves (2,4) open only downward.
		for (int i = 0; i < 4; i++) (m[6 - i, 1 + i], m[5 - i, 1 + i]) = (6, 9);
		m[2, 4] = 11;
		MoveTo(lab, 6, 0);
		// Only the first five cells of the stair are revealed; (4,3), (3,3), (3,4) and (2,4) stay
		// hidden.
		Assert.Equal(new HashSet<(int, int)> { (6, 0), (6, 1), (5, 1), (5, 2), (4, 2) }, Shown());
	}

	[Fact]
	public void WayOutShowsTheRouteAndHidesTheButton()
	{
		var lab = Play.Level();
		// The button first appears between 89.7 and 90 seconds, so 90 is the earliest wait that
		// finds it.
		Play.Do("wait 90", "click BtnWayOut");
		Assert.False(Play.Find("BtnWayOut"));
		Assert.True(GlobalVars.IsSolutionPlaying);
		Assert.True(Play.Field<GameObject[]>(lab, "mAllMapSol").Count(o => o) >= 7);
	}

	[Fact]
	public void WayOutHidesAfterItsDurationAndComesBackAfterTheWait()
	{
		var lab = Play.Level();
		Play.Do("wait 89.7");
		Assert.False(Play.Find("BtnWayOut"));
		// Once clicked, the route plays for between 44.8 and 45 seconds. After that the button
		// stays hidden for between 89.8 and 90.1 seconds more.
		Play.Do("wait 0.3", "click BtnWayOut", "wait 44.8");
		Assert.True(GlobalVars.IsSolutionPlaying);
		Play.Do("wait 0.2");
		Assert.False(GlobalVars.IsSolutionPlaying);
		Assert.DoesNotContain(Play.Field<GameObject[]>(lab, "mAllMapSol"), o => o);
		Play.Do("wait 89.8");
		Assert.False(Play.Find("BtnWayOut"));
		Play.Do("wait 0.3");
		Assert.True(Play.Find("BtnWayOut"));
	}

	[Fact]
	public void MapButtonTogglesTheTopMap()
	{
		Play.Level();
		Play.Do("click BtnMap");
		Assert.Equal(1, GlobalVars.ActiveView);
		Assert.True(Play.Get<Camera>("TopCamera").enabled);
		Assert.False(Play.Get<Camera>("FirstCamera").enabled || RenderSettings.fog);
		Assert.True(Play.Find("MapPanel"));
		Assert.False(Play.Find("BtnMap") || Play.Find("BtnPause"));
		Play.Do("click BtnMapBack");
		Assert.Equal(0, GlobalVars.ActiveView);
		Assert.True(Play.Get<Camera>("FirstCamera").enabled && RenderSettings.fog);
		Assert.False(Play.Get<Camera>("TopCamera").enabled);
		Assert.False(Play.Find("MapPanel"));
		Assert.True(Play.Find("BtnMap") && Play.Find("BtnPause"));
	}

	[Fact]
	public void TouchWalksTapsToAPointAndDragsToTurn()
	{
		Play.Level();
		var lPlayer = Play.Find("First Person").transform;
		lPlayer.eulerAngles = new Vector3(0, 180, 0);
		var lStart = lPlayer.position;
		// Finger 0, dragged and held for one second, moves the player facing 180° along -z by 5.1
		// to 5.2 units, with x unchanged.
		Play.Do("touch 0 40 40", "move 0 40 400", "wait 1", "lift 0");
		Assert.InRange(lStart.z - lPlayer.position.z, 5.1f, 5.2f);
		Assert.Equal(lStart.x, lPlayer.position.x, 3);
		var lTapped = lPlayer.position;
		// A quick tap with finger 1 sets a target arrow. Within three seconds the player comes
		// within 1.05 units of it, 23 to 25 units further along -z, and the arrow is gone.
		Play.Do("touch 1 400 240", "lift 1");
		Assert.True(Play.Find("DestArrow"));
		var lTarget = Play.Find("DestArrow").transform.position;
		Play.Do("wait 3");
		Assert.False(Play.Find("DestArrow"));
		Assert.InRange(new Vector3(lTarget.x - lPlayer.position.x, 0, lTarget.z - lPlayer.position.z).magnitude, 0, 1.05f);
		Assert.InRange(lTapped.z - lPlayer.position.z, 23, 25);
		// A drag of 50 pixels to the right turns the player instead of setting a target, taking
		// the yaw down from 180 to between 120 and 179.
		Play.Do("touch 1 400 240", "move 1 450 240", "lift 1");
		Assert.False(Play.Find("DestArrow"));
		Assert.InRange(lPlayer.eulerAngles.y, 120, 179);
	}

	[Fact]
	public void TapsInTheCornerOrTheMapSetNoTargetAndInverseTurnsTheOtherWay()
	{
		Play.Level();
		// A tap near the corner at (50,400) and a tap made while the map is open both set no
		// target.
		Play.Do("touch 1 50 400", "lift 1", "click BtnMap", "touch 1 400 240", "lift 1", "click BtnMapBack");
		Assert.False(Play.Find("DestArrow"));
		Play.Get<TapToMove>("First Person").kInverse = true;
		Play.Do("touch 1 400 240", "move 1 450 240", "lift 1");
		Assert.InRange(Play.Find("First Person").transform.eulerAngles.y, 1, 60);
	}

	[Fact]
	public void PitchStaysWithinSixtyDegrees()
	{
		Play.Level();
		var lCamera = Play.Find("FirstCamera").transform;
		foreach (var (from, to) in new[] { (40, 440), (40, 440), (440, 40), (440, 40), (440, 40) })
		{
			Play.Do("touch 1 400 " + from);
			for (int k = 1; k <= 4; k++)
			{
				Play.Do("move 1 400 " + (from + (to - from) * k / 4));
				var x = lCamera.localRotation.eulerAngles.x;
				Assert.True(x <= 60.01f || x >= 299.99f, x.ToString());
			}
			Play.Do("lift 1");
		}
		Assert.Equal(300, lCamera.localRotation.eulerAngles.x, 1);
	}

	[Fact]
	public void EggPickupHidesTheEggShowsItInTheHudAndKeepsItsTime()
	{
		Play.Level();
		// The egg is entered after one second, so its recorded time is between 1 and 1.2.
		Play.Do("wait 1", "enter \"First Person\" Egg2");
		Assert.False(Play.Find("Egg2"));
		Assert.True(Play.Find("HUDEgg1"));
		Assert.False(Play.Find("HUDEgg2"));
		Assert.Equal(1, GlobalVars.CurrentEggsFound);
		Assert.InRange(GlobalVars.CurrentEggsTime[0], 1, 1.2f);
		Assert.Contains("sound egg pickup at volume 1", Play.Out.ToString());
	}

	[Fact]
	public void ExitSavesABetterEggCountWithItsTimesAndReturnsToTheMenu()
	{
		Play.Level();
		Play.Do("enter \"First Person\" Egg1", "enter \"First Person\" Egg3", "wait 1", "enter \"First Person\" Exit", "wait 0.1");
		Assert.Equal(2, EasySave.loadIntArray2("SavedEggs")[0, 0]);
		var lTimes = EasySave.loadFloatArray("EggsTime");
		// The asserted indices fit four slots per sub-level (three eggs, then the exit) and 24 per
		// level, 120 in all. Egg1 and Egg3 fill slots 0 and 1, and the exit, a second later, fills
		// slot 3.
		Assert.True(lTimes[0] > 0 && lTimes[1] > lTimes[0] && lTimes[3] > lTimes[1] + 0.9f);
		Assert.Equal("SceneMenu1", Application.loadedLevelName);
	}

	[Fact]
	public void ExitWritesNothingWithoutMoreEggsAndWritesByLevelAndSubLevel()
	{
		Play.Level();
		GlobalVars.Eggs[0, 0] = 1;
		// A single egg is no better than the saved count of 1, so neither file changes. The same
		// run then ends in level 2, sub-level 3, whose slots under that layout start at 2×24 + 3×4
		// = 60, with the exit in slot 63.
		Play.Do("enter \"First Person\" Egg1", "enter \"First Person\" Exit", "wait 2.3", "click SubLevel1", "wait 0.1");
		Assert.Equal(new float[120], EasySave.loadFloatArray("EggsTime"));
		Assert.Equal(0, EasySave.loadIntArray2("SavedEggs")[0, 0]);
		GlobalVars.CurrentLevel = 2;
		GlobalVars.CurrentSubLevelNbr = 3;
		Play.Do("enter \"First Person\" Egg1", "enter \"First Person\" Exit");
		Assert.Equal(1, EasySave.loadIntArray2("SavedEggs")[2, 3]);
		var lTimes = EasySave.loadFloatArray("EggsTime");
		Assert.Equal(new[] { 60, 63 }, Enumerable.Range(0, 120).Where(i => lTimes[i] != 0));
	}

	[Fact]
	public void AmbientSoundsPlayAfterEachPause()
	{
		Play.Level();
		// The first ambient sound plays after 5 seconds and the next one after more than 5 further
		// seconds but within 8.2.
		Play.Do("wait 4.8");
		Assert.Equal(0, Sounds());
		Play.Do("wait 0.2");
		Assert.Equal(1, Sounds());
		Play.Do("wait 5");
		Assert.Equal(1, Sounds());
		Play.Do("wait 3.2");
		Assert.Equal(2, Sounds());
	}

	[Fact]
	public void UpgradeMessageOnTrialSubLevel3AsksBillingWhichAnswersUnpaid()
	{
		Play.Level(2);
		// Sub-level 2 in the trial draws the upgrade prompt; the billing request answers unpaid,
		// so the prompt closes and the trial flag stays "1".
		Assert.Contains("[Upgrade]", GUI.drawn);
		Play.Do("click Upgrade", "wait 0.1");
		Assert.Contains("billing: com.example.dragoneggslite.pro_upgrade requested, not paid", Play.Out.ToString());
		Assert.Empty(GUI.drawn);
		Assert.Equal("1", GlobalVars.Params3[1]);
		Play.Level(2);
		Play.Do("click Cancel", "wait 0.1");
		Assert.Empty(GUI.drawn);
		Assert.DoesNotContain("billing:", Play.Out.ToString());
		Play.Level(1);
		Assert.Empty(GUI.drawn);
	}
}
