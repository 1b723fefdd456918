// Replacement of the grid A* pathfinding asset's search (shared by Pathfinding2D, GridPlayer and JSPath).
using System;
using System.Collections.Generic;
using UnityEngine;

// Cells are 1 unit wide, centred on whole coordinates of the grid plane (x/z, or x/y), at the start's
// height on the remaining axis, up to 50 cells around the start and end. A cell is blocked when an
// enabled solid (not trigger) collider, other than the mover's own, overlaps the cell's box
// (1 x 1 in the plane, 0.5 thick). Moves go to the 8 neighbours, without cutting a blocked corner.
internal static class PathGrid
{
	const int Margin = 50;
	const float Speed = 14f;

	// The cell centres from the start's neighbour to the end's cell; empty when the end cannot be reached.
	internal static List<Vector3> Find(Vector3 start, Vector3 end, bool xz, GameObject mover)
	{
		List<Vector3> path = new List<Vector3>();
		float h = xz ? start.y : start.z;
		int sa = Mathf.RoundToInt(start.x), sb = Mathf.RoundToInt(xz ? start.z : start.y);
		int ga = Mathf.RoundToInt(end.x), gb = Mathf.RoundToInt(xz ? end.z : end.y);
		int minA = Math.Min(sa, ga) - Margin, maxA = Math.Max(sa, ga) + Margin;
		int minB = Math.Min(sb, gb) - Margin, maxB = Math.Max(sb, gb) + Margin;

		List<Vector3> centers = new List<Vector3>(), halves = new List<Vector3>();
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
		{
			if (!c.enabled || c.isTrigger || !c.gameObject.activeInHierarchy || IsPartOf(c.transform, mover))
				continue;
			Vector3 center, half;
			c.Box(out center, out half);
			centers.Add(center);
			halves.Add(half);
		}
		Func<int, int, bool> blocked = (a, b) =>
		{
			if (a == sa && b == sb)
				return false;
			Vector3 p = Point(a, b, h, xz);
			for (int i = 0; i < centers.Count; i++)
			{
				Vector3 d = centers[i] - p, e = halves[i];
				float dh = xz ? d.y : d.z, eh = xz ? e.y : e.z;
				float db = xz ? d.z : d.y, eb = xz ? e.z : e.y;
				if (Math.Abs(d.x) < e.x + 0.5f && Math.Abs(db) < eb + 0.5f && Math.Abs(dh) < eh + 0.25f)
					return true;
			}
			return false;
		};
		if (blocked(ga, gb) || (sa == ga && sb == gb))
			return path;

		Dictionary<(int, int), float> cost = new Dictionary<(int, int), float>();
		Dictionary<(int, int), (int, int)> from = new Dictionary<(int, int), (int, int)>();
		Dictionary<(int, int), bool> free = new Dictionary<(int, int), bool>();
		Func<int, int, bool> isFree = (a, b) =>
		{
			if (a < minA || a > maxA || b < minB || b > maxB)
				return false;
			bool f;
			if (!free.TryGetValue((a, b), out f))
				free[(a, b)] = f = !blocked(a, b);
			return f;
		};
		PriorityQueue<(int, int), float> open = new PriorityQueue<(int, int), float>();
		cost[(sa, sb)] = 0f;
		open.Enqueue((sa, sb), 0f);
		while (open.Count > 0)
		{
			(int a, int b) cell = open.Dequeue();
			if (cell.a == ga && cell.b == gb)
			{
				for ((int, int) c = cell; c != (sa, sb); c = from[c])
					path.Insert(0, Point(c.Item1, c.Item2, h, xz));
				return path;
			}
			for (int da = -1; da <= 1; da++)
			{
				for (int db = -1; db <= 1; db++)
				{
					if (da == 0 && db == 0)
						continue;
					int na = cell.a + da, nb = cell.b + db;
					if (!isFree(na, nb) || (da != 0 && db != 0 && (!isFree(cell.a + da, cell.b) || !isFree(cell.a, cell.b + db))))
						continue;
					float c = cost[cell] + (da != 0 && db != 0 ? 1.41421356f : 1f);
					float old;
					if (cost.TryGetValue((na, nb), out old) && old <= c)
						continue;
					cost[(na, nb)] = c;
					from[(na, nb)] = cell;
					int ea = Math.Abs(ga - na), eb = Math.Abs(gb - nb);
					open.Enqueue((na, nb), c + Math.Max(ea, eb) + 0.41421356f * Math.Min(ea, eb));
				}
			}
		}
		return path;
	}

	// Moves toward path[0] at 14 units a second; a reached point is removed.
	internal static void Move(Transform t, List<Vector3> path)
	{
		t.position = Vector3.MoveTowards(t.position, path[0], Time.deltaTime * Speed);
		if (Vector3.Distance(t.position, path[0]) < 0.001f)
			path.RemoveAt(0);
	}

	static Vector3 Point(int a, int b, float h, bool xz)
	{
		return xz ? new Vector3(a, h, b) : new Vector3(a, b, h);
	}

	static bool IsPartOf(Transform t, GameObject mover)
	{
		for (; t != null; t = t.parent)
			if (t.gameObject == mover)
				return true;
		return false;
	}
}
