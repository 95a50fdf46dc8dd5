using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Static grid object that spawns, sets, and displays a grid. The grid itself consists
/// of GridBox objects that have gameObjects and are the ones with the visuals.
/// </summary>
public class Grid
{
	#region Fields

	#region Static

	/// <summary>
	/// Static state shared by all callers; Init must run before any member that indexes these
	/// arrays.
	/// </summary>
	private static MeshRenderer[,] _gridMeshRenderers;
	private static IGridBox[,] _gridBoxes;

	private static bool _isVisible = false;

	private static bool _isPathVisible = true;
	private static List<Vector2> _highlightedSquares = new List<Vector2>();

	public static bool _stopPathUpdating = false;

	#endregion

	#endregion

	#region Functions

	#region Public

	/// <summary>
	/// Initial creation of the grid.
	/// </summary>
	/// <param name="width">Width of the grid.</param>
	/// <param name="height">Height of the grid.</param>
	public static void Init(int width, int height)
	{
		CreateGrid (width, height);
		// Tile renderers act as highlight overlays, so all start hidden.
		HideGrid ();
	}

	private static void CreateGrid(int width, int height)
	{
		_gridMeshRenderers = new MeshRenderer[width, height];
		// Filled with GridBox, which GetMouseClicks and ReleaseMouseClicks depend on when they
		// cast each element.
		_gridBoxes = new GridBox[width, height];

		// Loop through all the tiles.
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				// Create the tile and set a reference to the tile to make it easier to set up functions.
				GridBox gridBox = TileFactory.CreateGridBox(ShowPath, HidePath);
				_gridBoxes[x, y] = gridBox;

				// Set up the graphics (move it to therightt place!).
				GameObject outerGO = gridBox.gameObject.transform.parent.gameObject;
				outerGO.transform.position = GetArtGridPosition(x, y);
				outerGO.transform.position += new Vector3(0, 0, -10);
				_gridMeshRenderers[x, y] = outerGO.GetComponentInChildren<MeshRenderer>();

				// Set up the grid master
				gridBox.GraphPosition = new Vector2(x, y);
			}
		}
	}

	/// <summary>
	/// Function that shows the path for the user's character.
	/// </summary>
	/// <param name="newPath">Path to show.</param>
	private static void ShowPath(List<Vector2> newPath)
	{
		if(!_isPathVisible || _stopPathUpdating)
		{
			return;
		}

		// Hides the whole grid first so that only the new path shows.
		HideGrid();
		if(newPath.Count > 0)
		{
			// The first point is not highlighted. This changes the caller's list.
			newPath.RemoveAt(0);
		}
		HighlightSquares (newPath);
	}

	public static void StopPathUpdating()
	{
		_stopPathUpdating = true;
	}

	public static void ContinuePathUpdating()
	{
		_stopPathUpdating = false;
	}

	private static void HidePath()
	{
		if(!_isPathVisible || _stopPathUpdating)
		{
			return;
		}
		HideHighlightedSquares ();
	}

	private static void HideHighlightedSquares()
	{
		foreach(Vector2 position in _highlightedSquares)
		{
			if(position.x >= _gridMeshRenderers.GetLength(0) || position.y >= _gridMeshRenderers.GetLength(1))
			{
				// Skip positions that are outside the grid.
				continue;
			}
			_gridMeshRenderers[(int)position.x, (int)position.y].enabled = false;
		}
		// A new list, not Clear, because this may be the caller's list kept by HighlightSquares.
		_highlightedSquares = new List<Vector2>();
	}

	public static void DontShowPaths()
	{
		// Both this method and AllowPathsToShow leave nothing highlighted, whatever order the flag
		// and the hiding run in.
		_isPathVisible = false;
		HideHighlightedSquares();
	}

	public static void AllowPathsToShow()
	{
		HideHighlightedSquares();
		_isPathVisible = true;
	}

	public static void HighlightSquares(List<Vector2> toHighlight)
	{
		// Keeps the caller's list by reference. Every position must lie inside the grid, because
		// it is not bounds-checked here.
		_highlightedSquares = toHighlight;
		foreach (Vector2 highlighted in toHighlight)
		{
			_gridMeshRenderers[(int)highlighted.x, (int)highlighted.y].enabled = true;
		}
	}

	public static void GetMouseClicks(Action<Vector2> clickCallback)
	{
		foreach(GridBox gridBox in _gridBoxes)
		{
			gridBox.GetMouseClicks(clickCallback);
		}
	}

	public static void ReleaseMouseClicks()
	{
		foreach(GridBox gridBox in _gridBoxes)
		{
			gridBox.ReleaseMouseClicks();
		}
	}

	public static void ShowGrid()
	{
		_isVisible = true;

		for (int x = 0; x < _gridMeshRenderers.GetLength(0); x++)
		{
			for (int y = 0; y < _gridMeshRenderers.GetLength(1); y++)
			{
				_gridMeshRenderers[x, y].enabled = true;
			}
		}
	}
	
	public static void HideGrid()
	{
		_isVisible = false;

		for (int x = 0; x < _gridMeshRenderers.GetLength(0); x++)
		{
			for (int y = 0; y < _gridMeshRenderers.GetLength(1); y++)
			{
				_gridMeshRenderers[x, y].enabled = false;
			}
		}
	}

	#endregion

	#region Getters/Setters

	/// <summary>
	/// An instance property over static state: every Grid instance reads and sets the same
	/// visibility.
	/// </summary>
	public bool IsVisible
	{
		get
		{
			return _isVisible;
		}
		set
		{
			if(value)
			{
				Grid.ShowGrid ();
			}
			else
			{
				Grid.HideGrid ();
			}
		}
	}

	/// <summary>
	/// Returns the art grid position when given the xGrid and y Grid.
	/// </summary>
	/// <returns>The art grid position.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public static Vector2 GetArtGridPosition(int x, int y)
	{
		Vector2 gridPostion = new Vector2();

		// Isometric mapping: each x step moves (26, 13) and each y step moves (-26, 13). Example:
		// (1,1) gives (0, 26).
		gridPostion.x = 26 * (x);
		gridPostion.y = 13 * (x);

		gridPostion.x += -26 * y;
		gridPostion.y +=  13 * y;

		return gridPostion;
	}

	public static Vector3 GetUpperLevelGridPosition(int x, int y)
	{
		Vector3 gridPosition = GetArtGridPosition(x, y);
		gridPosition.z = 0;

		// Add in the tile's position.
		float l0XMultiplier = 0.02f; // How much in front of the left most tile.
		float l0YMultiplier = 0.02f; // How much in front of the backest tile.
		
		// Add in the tile's position in the grid.
		int xGridLoc = 50 - x;
		int yGridLoc = 50 - y;
		
		gridPosition += new Vector3(0, 
		                            0, 
		                            -1.0f - xGridLoc * l0XMultiplier - yGridLoc * l0YMultiplier);

		return gridPosition;
	}

	public static Vector3 GetFlagGridPosition(int x, int y)
	{
		Vector3 gridPosition = GetUpperLevelGridPosition(x, y);
		// Flags and characters get small z offsets on the same tile. These are far below the 0.02
		// step between neighbouring tiles, so they do not change the order of tiles.
		gridPosition += new Vector3(0, 0, -0.0001f);

		return gridPosition;
	}

	public static Vector3 GetCharacterGridPosition(int x, int y)
	{
		Vector3 gridPosition = GetUpperLevelGridPosition(x, y);
		gridPosition += new Vector3(0, 0, -0.0002f);
		
		return gridPosition;
	}

	public static IGridBox GetGridBoxAtGridPosition(int x, int y)
	{
		// Returns null outside the grid or before Init.
		if(_gridBoxes == null || x >= _gridBoxes.GetLength(0) || x < 0 || y >= _gridBoxes.GetLength(1) || y < 0)
		{
			return null;
		}

		return _gridBoxes[x,y];
	}

	#endregion

	#endregion
}
