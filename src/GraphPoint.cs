/*
 * Stores a serializable pair of integer coordinates, which the parameterless constructor leaves at
 * zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GraphPoint
{
    public int _x;
    public int _y;

    public GraphPoint(int x, int y)
    {
        this._x = x;
        this._y = y;
    }
    public GraphPoint()
    {

    }
}
