/*
 * On Start, gives DecisionMaker a UnityRandom source, builds a 40 by 40 world map from
 * _tileCreator's tiles and makes all of it active.
 */
using UnityEngine;

public class MainMenuMap : MonoBehaviour
{
    public TileCreator _tileCreator;
    public void Start()
    {
        DecisionMaker.SetRandom(new UnityRandom());
        WorldMap world = new WorldMap();
        TileManager tilePool = new TileManager(_tileCreator, world);
        world.Init(tilePool, 40, 40);
        world.CreateMap();
        world.SetAllActive();
    }
}
