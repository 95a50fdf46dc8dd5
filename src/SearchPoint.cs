/*
 * Node record for grid path searches: a tile position, the position it was reached from, search
 * values, and a weight that starts at the default 30.
 */
using UnityEngine;

public class SearchPoint
{
    public const int kDefaultWeight = 30;
    public const int kImpassableWeight = -1;

    public Vector2 position;
    public float heuristic;
    public float depth;
    public float weight;
    public Vector2 previousPosition;

    public SearchPoint(int inX, int inY)
    {
        position.x = inX;
        position.y = inY;
        weight = kDefaultWeight;
    }
}
