/*
 * Drives the visual side of a WorldMap through a TileCreator, building every tile once and
 * forwarding later per-cell changes after bounds checks. CreateVisualMap must run first: it
 * initialises the creator, fills its art array, creates each tile and caches the creator's tile
 * array, which the activation methods index directly.
 */
using UnityEngine;

public class TileManager {
	private TileCreator _tileCreator;

	private WorldMap _worldMap;

	private GameObject[,] _tileArt;

	public TileManager(TileCreator tc, WorldMap worldMap)
	{
		_worldMap = worldMap;
		_tileCreator = tc;
	}

	public void CreateVisualMap()
	{
		_tileCreator.Init(_worldMap);
		CreateMapArtArray();
		CreateWorldArt();
		_tileArt = _tileCreator.GetTileArt();
	}

	private void CreateMapArtArray()
	{
		_worldMap.ForEachInMap(_tileCreator.SetupArtMapArrayForPosition);
	}

	private void CreateWorldArt()
	{
		_worldMap.ForEachInMap(_tileCreator.CreateWorldArtAtPosition);
	}

	/// <summary>
	/// Shore and road art depend on orthogonal and diagonal neighbours, so all nine cells are
	/// refreshed; at (0, 0) only (0, 0), (0, 1), (1, 0) and (1, 1) pass IsInMap.
	/// </summary>
	public void UpdateArtAtPosition(int x, int y)
	{
		FixPosition (x, y - 1);
		FixPosition (x, y);
		FixPosition (x, y + 1);
		FixPosition (x + 1, y - 1);
		FixPosition (x + 1, y);
		FixPosition (x + 1, y + 1);
		FixPosition (x - 1, y - 1);
		FixPosition (x - 1, y);
		FixPosition (x - 1, y + 1);
	}

	private void FixPosition(int x, int y)
	{
		if (IsInMap (x, y)) {
			_tileCreator.UpdateTileArtAtLocation (x, y);
		}
	}

	private bool IsInMap (int x, int y)
	{
		return (x < _worldMap.GetWidth () && x >= 0 && y < _worldMap.GetHeight () && y >= 0);
	}

	public void SetTileToEvented(int x, int y, Texture t)
	{
		UpdateArtAtPosition (x, y);

		if (IsInMap (x, y)) {
			_tileCreator.SetTileToEventedAtLocation (x, y, t);
		}
	}
	
	public void TurnTileFlagOn(int x, int y)
	{
		if (IsInMap (x, y)) {
			_tileCreator.TurnTileFlagOn (x, y);
		}
	}
	
	public void DestroyTile(int x, int y)
	{
		if (IsInMap (x, y)) {
			_tileCreator.DestroyTile (x, y);
		}
	}
	
	public void OpenTile(int x, int y)
	{
		if (IsInMap (x, y)) {
			_tileCreator.OpenTile(x, y);
		}
	}

	public void ActivateTilesNearPosition(int x, int y, float nearness)
	{
		// ForEachInMap passes only x and y, so the centre and radius live in a helper whose
		// CheckFor is applied to every cell.
		ActivationHelper helper = new ActivationHelper(x, y, nearness, _tileArt);
		_worldMap.ForEachInMap(helper.CheckFor);
	}

	public void SetAllActive()
	{
		_worldMap.ForEachInMap ((int x, int y) => {
			_tileArt[x, y].GetComponent<Tile>().Active = true;
		});
	}

	public bool IsActive(int x, int y)
	{
		return _tileArt[x, y].GetComponent<Tile>().Active;
	}

	private class ActivationHelper
	{
		int _x;
		int _y;
		float _nearness;
		GameObject[,] _tileArt;

		public ActivationHelper(int x, int y, float nearness, GameObject[,] tileArt)
		{
			_x = x;
			_y = y;
			_nearness = nearness;
			_tileArt = tileArt;
		}

		public void CheckFor(int x, int y)
		{
			// Straight-line distance: with nearness 1.5 around (5, 5), the diagonal (6, 6) at
			// about 1.41 is activated but (7, 5) at 2 is not; this only ever switches tiles on.
			if ((new Vector2 (x, y) - new Vector2(_x, _y)).magnitude <= _nearness) {
				_tileArt[x, y].GetComponent<Tile>().Active = true;
			}
		}
	}
}
