using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* search over a grid of cell weights: stepping onto a cell costs its weight (a diagonal step
/// costs 1.41 times it) and kImpassableWeight cells are walls.
/// </summary>
public class Pathfinding
{
	private const float kDiagonalCost = 1.41421356f;

	/// <summary>
	/// Returns the path from start to end, both included, in walking order; empty when the end
	/// cannot be reached within maxIterations expanded cells. A diagonal step may not cut past a
	/// wall on either side.
	/// </summary>
	protected List<SearchPoint> CreateConnectingPath(SearchPoint start, SearchPoint end, int[,] mapWeights, bool canDiagonal, int maxIterations)
	{
		int width = mapWeights.GetLength(0);
		int height = mapWeights.GetLength(1);
		SearchPoint[,] points = new SearchPoint[width, height];
		bool[,] closed = new bool[width, height];
		List<SearchPoint> open = new List<SearchPoint>();

		start.depth = 0.0f;
		start.heuristic = Distance(start.position, end.position, canDiagonal);
		start.previousPosition = start.position;
		points[(int)start.position.x, (int)start.position.y] = start;
		open.Add(start);

		for (int iteration = 0; iteration < maxIterations && open.Count > 0; iteration++)
		{
			SearchPoint current = open[0];
			foreach (SearchPoint point in open)
			{
				if (point.depth + point.heuristic < current.depth + current.heuristic)
				{
					current = point;
				}
			}
			if (current.position == end.position)
			{
				return BuildPath(points, current, start);
			}
			open.Remove(current);
			int cx = (int)current.position.x;
			int cy = (int)current.position.y;
			closed[cx, cy] = true;

			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					bool diagonal = dx != 0 && dy != 0;
					int x = cx + dx;
					int y = cy + dy;
					if ((dx == 0 && dy == 0) || (diagonal && !canDiagonal) ||
					    x < 0 || y < 0 || x >= width || y >= height || closed[x, y] ||
					    mapWeights[x, y] == SearchPoint.kImpassableWeight ||
					    (diagonal && (mapWeights[x, cy] == SearchPoint.kImpassableWeight || mapWeights[cx, y] == SearchPoint.kImpassableWeight)))
					{
						continue;
					}
					float depth = current.depth + mapWeights[x, y] * (diagonal ? kDiagonalCost : 1.0f);
					SearchPoint next = points[x, y];
					if (next == null)
					{
						next = (x == (int)end.position.x && y == (int)end.position.y) ? end : new SearchPoint(x, y);
						next.weight = mapWeights[x, y];
						next.heuristic = Distance(next.position, end.position, canDiagonal);
						points[x, y] = next;
						open.Add(next);
					}
					else if (depth >= next.depth)
					{
						continue;
					}
					next.depth = depth;
					next.previousPosition = current.position;
				}
			}
		}
		return new List<SearchPoint>();
	}

	/// <summary>
	/// Steps left to the end, at the lowest weight a cell can have (1, a road), so the estimate
	/// never overshoots and the path found is the cheapest.
	/// </summary>
	private float Distance(Vector2 from, Vector2 to, bool canDiagonal)
	{
		float dx = Mathf.Abs(to.x - from.x);
		float dy = Mathf.Abs(to.y - from.y);
		if (!canDiagonal)
		{
			return dx + dy;
		}
		return Mathf.Max(dx, dy) + (kDiagonalCost - 1.0f) * Mathf.Min(dx, dy);
	}

	private List<SearchPoint> BuildPath(SearchPoint[,] points, SearchPoint last, SearchPoint start)
	{
		List<SearchPoint> path = new List<SearchPoint>();
		SearchPoint point = last;
		path.Add(point);
		while (point != start)
		{
			point = points[(int)point.previousPosition.x, (int)point.previousPosition.y];
			path.Add(point);
		}
		path.Reverse();
		return path;
	}
}
