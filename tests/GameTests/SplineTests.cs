using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SplineTests
{
	// J42: SplineDecorator places frequency x items copies along its own BezierSpline (two curves: along x, then y).
	[Theory]
	[InlineData(false, new float[] { 0f, 2f, 3f, 3f }, new float[] { 0f, 0f, 1f, 3f })]
	[InlineData(true, new float[] { 0f, 1.5f, 3f, 3f }, new float[] { 0f, 0f, 0f, 1.5f })]
	public void DecoratorSpacesCopiesAlongTheSpline(bool loop, float[] xs, float[] ys)
	{
		World.Fresh();
		Transform tree = Host.NewPrefab("tree").transform;
		Transform rock = Host.NewPrefab("rock").transform;
		GameObject go = new GameObject("path");
		go.SetActive(false);
		go.transform.position = new Vector3(10f, 0f, 0f);
		BezierSpline spline = go.AddComponent<BezierSpline>();
		spline.points = new Vector3[] {
			new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f),
			new Vector3(3f, 1f, 0f), new Vector3(3f, 2f, 0f), new Vector3(3f, 3f, 0f) };
		spline.loop = loop;
		SplineDecorator deco = go.AddComponent<SplineDecorator>();
		deco.frequency = 2;
		deco.items = new Transform[] { tree, rock };
		deco.lookForward = true;
		go.SetActive(true);

		Assert.Equal(4, go.transform.childCount);
		for (int i = 0; i < 4; i++)
		{
			Transform item = go.transform.GetChild(i);
			Assert.Equal("waypoint_pathfinding", item.name);
			Assert.True(Vector3.Distance(new Vector3(10f + xs[i], ys[i], 0f), item.position) < 1e-4f, "item " + i + " at " + item.position);
		}
		Assert.True(Vector3.Distance(Vector3.right, go.transform.GetChild(0).forward) < 1e-4f);
		Assert.Empty(Host.Exceptions);
	}

	static BezierSpline Line(Vector3 a, Vector3 b)
	{
		BezierSpline s = new GameObject("spline").AddComponent<BezierSpline>();
		s.points = new Vector3[] { a, Vector3.Lerp(a, b, 1f / 3f), Vector3.Lerp(a, b, 2f / 3f), b };
		return s;
	}

	static SplineWalker Walker(List<BezierSpline> splines, SplineWalkerMode mode, float duration, int idArrived)
	{
		SplineWalker w = new GameObject("pingu").AddComponent<SplineWalker>();
		w.splineList = splines;
		w.mode = mode;
		w.duration = duration;
		w.idArrived = idArrived;
		return w;
	}

	// J42: in Once mode the walker goes from spline to spline and stops when id reaches idArrived.
	[Fact]
	public void WalkerOnceWalksTheChainAndStopsAtIdArrived()
	{
		World.Fresh();
		List<BezierSpline> chain = new List<BezierSpline> {
			Line(new Vector3(0f, 0f, 0f), new Vector3(3f, 0f, 0f)),
			Line(new Vector3(3f, 0f, 0f), new Vector3(3f, 3f, 0f)),
			Line(new Vector3(3f, 3f, 0f), new Vector3(0f, 3f, 0f)) };
		SplineWalker w = Walker(chain, SplineWalkerMode.Once, 0.5f, 2);

		Host.Seconds(0.3f);
		Assert.True(w.transform.position.x > 1f && w.transform.position.y == 0f, "on spline 0: " + w.transform.position);
		Host.Seconds(0.5f);
		Assert.Equal(1, w.id);
		Assert.True(w.transform.position.x == 3f && w.transform.position.y > 0.5f, "on spline 1: " + w.transform.position);
		Host.Seconds(2f);
		Assert.Equal(2, w.id);
		Assert.Contains("arrived", Host.Log);
		// The frame that passes the end arrives without placing the walker: it stays within a step (0.12) of it.
		Assert.True(Vector3.Distance(new Vector3(3f, 3f, 0f), w.transform.position) < 0.13f, "stopped at " + w.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	// J42: Loop wraps past the end to the start; PingPong reflects and walks back.
	[Theory]
	[InlineData(SplineWalkerMode.Loop, 0.72f)]
	[InlineData(SplineWalkerMode.PingPong, 2.28f)]
	public void WalkerLoopsOrPingPongs(SplineWalkerMode mode, float x)
	{
		World.Fresh();
		SplineWalker w = Walker(new List<BezierSpline> { Line(Vector3.zero, new Vector3(3f, 0f, 0f)) }, mode, 1f, 5);

		Host.Frame(62);   // 1.24 s of a 1 s pass

		Assert.True(Mathf.Abs(w.transform.position.x - x) < 0.05f, "at " + w.transform.position);
		Assert.Equal(0, w.id);
		Assert.Empty(Host.Exceptions);
	}

	// ---- J43: grid pathfinding ----

	// A camera looking at the grid plane (x/y, or x/z from above), a ground behind it and a wall across x = 2.
	static void GridScene(bool xz)
	{
		Host.SetScreen(800, 600);
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject ground = new GameObject("ground");
		GameObject wall = new GameObject("wall");
		wall.transform.position = new Vector3(2f, 0f, 0f);
		if (xz)
		{
			cam.transform.position = new Vector3(0f, 10f, 0f);
			cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			ground.transform.position = new Vector3(0f, -1f, 0f);
			ground.AddComponent<BoxCollider>().size = new Vector3(40f, 0.2f, 40f);
			wall.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 5f);
		}
		else
		{
			cam.transform.position = new Vector3(0f, 0f, -10f);
			ground.transform.position = new Vector3(0f, 0f, 1f);
			ground.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.2f);
			wall.AddComponent<BoxCollider>().size = new Vector3(1f, 5f, 1f);
		}
	}

	static void ClickAt(Vector3 world)
	{
		Host.TapAt(Host.ScreenPointOf(world));
	}

	// A path that goes round the wall: no node on the wall's cells (x 2, side -2..2), one beyond its end.
	static void AssertGoesRound(IList<Vector3> path, bool xz)
	{
		Assert.NotEmpty(path);
		bool round = false;
		foreach (Vector3 p in path)
		{
			float side = xz ? p.z : p.y;
			Assert.False(Mathf.Abs(p.x - 2f) < 0.5f && Mathf.Abs(side) < 2.5f, "node on the wall: " + p);
			round |= Mathf.Abs(side) >= 3f;
		}
		Assert.True(round);
	}

	// J43: GridPlayer2D plans round the wall to the clicked point and walks there.
	[Fact]
	public void GridPlayer2DWalksRoundTheWallToTheClick()
	{
		World.Fresh();
		GridScene(false);
		GridPlayer2D player = new GameObject("player").AddComponent<GridPlayer2D>();
		Host.Frame(1);

		ClickAt(new Vector3(5f, 0f, 0f));
		AssertGoesRound(player.Path, false);
		Host.Seconds(2f);

		Assert.Empty(player.Path);
		Assert.Equal(new Vector3(5f, 0f, 0f), player.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	// J43: the JS bridge players (3-D over x/z, 2-D over x/y) walk the path to its last-but-one node.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void JSGridPlayersFollowTheBridgePath(bool xz)
	{
		World.Fresh();
		GridScene(xz);
		GameObject go = new GameObject("player");
		JSPath player = xz ? (JSPath)go.AddComponent<JSGridPlayer>() : go.AddComponent<JSGridPlayer2D>();
		player.xyGrid = !xz;
		Host.Frame(1);

		ClickAt(new Vector3(5f, 0f, 0f));
		AssertGoesRound(player.Path, xz);
		Host.Seconds(2f);

		Assert.Equal(player.Path.Length - 1, player.Index);
		Vector3 beforeLast = player.Path[player.Path.Length - 2];
		Assert.True(Vector3.Distance(beforeLast, player.transform.position) < 0.6f, "stopped at " + player.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	// J43: Lines draws the "Player" GridPlayer's path one unit up, and clears it once walked.
	[Fact]
	public void LinesDrawsThePlayersPath()
	{
		World.Fresh();
		GridScene(true);
		GameObject playerGo = new GameObject("player");
		playerGo.tag = "Player";
		GridPlayer player = playerGo.AddComponent<GridPlayer>();
		GameObject lines = new GameObject("lines");
		LineRenderer line = lines.AddComponent<LineRenderer>();
		lines.AddComponent<Lines>();
		Host.Frame(1);
		Assert.Equal(0, line.positionCount);

		ClickAt(new Vector3(5f, 0f, 0f));
		Host.Frame(1);
		Assert.True(player.Path.Count > 0);
		Assert.Equal(player.Path.Count, line.positionCount);
		for (int i = 0; i < player.Path.Count; i++)
			Assert.Equal(player.Path[i] + Vector3.up, line.GetPosition(i));

		Host.Seconds(2f);
		Assert.Empty(player.Path);
		Assert.Equal(0, line.positionCount);
		Assert.Empty(Host.Exceptions);
	}
}
